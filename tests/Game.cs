using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's scenes on a reset engine, with the game's statics as at launch and
/// what the engine prints, errors too, kept in output.
/// </summary>
public class Game
{
	protected StringWriter output = new StringWriter();

	public Game()
	{
		Host.Reset();
		Scenes.Register();
		Gui.state = "mainMenu";
		Gui.health = Gui.integrity = 100;
		Gui.score = Gui.gearsCollected = 0;
		GuiController.guiActive = SoundSourceController.soundActive = false;
		SoundSource.soundOn = true;
		System.Console.SetOut(output);
		System.Console.SetError(output);
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Host.Frame();
	}

	protected static void Click(string text)
	{
		GUI.clicks.Add(text);
		Host.Frame();
	}

	protected static string Drawn => string.Join("\n", GUI.drawn);

	protected static GameObject Find(string name) => Host.scene.Find(o => o.name == name);

	protected static int Count(string name) => Host.scene.Count(o => o.name == name);

	protected static T Get<T>(string name) where T : Component => (T)Find(name).GetComponent(typeof(T));

	protected static List<Enemy> Enemies() => Host.scene.Where(o => o.name == "Enemy(Clone)").Select(o => (Enemy)o.GetComponent(typeof(Enemy))).ToList();

	/// <summary>
	/// Scene 1 started on its own; after one frame the first enemy is out.
	/// </summary>
	protected static void LoadCave()
	{
		Host.Load(1);
		Frames(1);
	}

	/// <summary>
	/// Through the menu into the cave, as a player goes.
	/// </summary>
	protected static void ToCave(string name)
	{
		Host.Load(0);
		Frames(1);
		Click("Start Game");
		GUI.typed = name;
		Click("Let's Go!");
		Frames(1);
	}
}
