// The start: does the host's part of Unity for the game. Builds the scenes, loads scene 0, then runs
// frames from the commands typed on standard input, one a line.
using System;
using UnityEngine;

// Scenes have to be registered before Load, which indexes Host.scenes.
Scenes.Register();
Host.Load(0);
for (string line; (line = Console.ReadLine()) != null;)
{
	// The count of 2 keeps all text after the first space in rest, so "click Start Game" clicks
	// the whole label; values splits it again for axis and mouse.
	string[] words = line.Trim().Split(' ', 2);
	string rest = words.Length > 1 ? words[1] : "";
	string[] values = rest.Split(' ');
	try
	{
		switch (words[0])
		{
			case "frames":
				// A bad count throws FormatException from int.Parse and lands in the help line
				// below.
				for (int i = int.Parse(rest); i > 0; i--)
					Host.Frame();
				Console.WriteLine($"time {Time.time:F2}, level {Application.loadedLevel}");
				// drawn holds only the final OnGUI pass of the last frame run.
				GUI.drawn.ForEach(drawn => Console.WriteLine("  " + drawn.Replace("\n", " | ")));
				break;
			case "key":
				Input.keys.Add(Enum.Parse<KeyCode>(rest));
				break;
			case "release":
				Input.keys.Remove(Enum.Parse<KeyCode>(rest));
				break;
			case "axis":
				Input.axes[values[0]] = float.Parse(values[1]);
				break;
			case "mouse":
				Input.mousePosition = new Vector3(float.Parse(values[0]), float.Parse(values[1]), 0);
				break;
			case "click":
				GUI.clicks.Add(rest);
				break;
			case "type":
				GUI.typed = rest;
				break;
			case "objects":
				foreach (GameObject o in Host.scene)
				{
					AudioSource audio = (AudioSource)o.GetComponent(typeof(AudioSource));
					Console.WriteLine($"  {o.name} [{o.tag}] at {o.transform.position} facing {o.transform.localEulerAngles.y:F0}" + (audio ? $", volume {audio.volume}" : ""));
				}
				break;
			default:
				throw new FormatException();
		}
	}
	catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
	{
		// Reached for unknown commands, for key names Enum.Parse rejects (ArgumentException) and
		// for a missing second value (IndexOutOfRange). The loop then goes on.
		Console.WriteLine("commands: frames N, key NAME, release NAME (Space, Mouse0, M), axis NAME VALUE (HorizontalLeft, VerticalLeft), mouse X Y, click TEXT, type TEXT, objects");
	}
}
