// Stand-in for the Unity engine, which can't be had here: its frame loop, scene loading, input, GUI and
// the page the game ran in, written from the game's calls. Host is what the start and the tests drive it
// with: the scene builders, a frame, a load, a reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public const float deltaTime = 0.02f;

		public static float time => Host.frame * deltaTime;
	}

	public static class Screen
	{
		public const int width = 960, height = 640;
	}

	public static class Input
	{
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode key) => keys.Contains(key);

		/// <summary>
		/// True in the frame the key went down: held now, not at the end of the frame before.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastKeys.Contains(key);

		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
	}

	/// <summary>
	/// Draws nothing: each call adds a line to drawn. A click or typed text that the host queued is
	/// used in the next frame, then dropped.
	/// </summary>
	public static class GUI
	{
		public static GUISkin skin;
		public static List<string> drawn = new List<string>(), clicks = new List<string>();
		public static string typed;

		public static void Box(Rect position, string text) => drawn.Add("Box: " + text);

		/// <summary>
		/// True when a click was queued on this text, its line breaks typed as spaces.
		/// </summary>
		public static bool Button(Rect position, string text)
		{
			drawn.Add("Button: " + text);
			return clicks.Remove(text.Replace('\n', ' '));
		}

		public static string TextField(Rect position, string text, int maxLength)
		{
			if (typed != null)
				text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
			typed = null;
			drawn.Add("TextField: " + text);
			return text;
		}
	}

	public static class Application
	{
		public static int loadedLevel;
		internal static int levelToLoad = -1;

		/// <summary>
		/// The level loads at the end of the frame.
		/// </summary>
		public static void LoadLevel(int index) => levelToLoad = index;

		/// <summary>
		/// Stands in for the web page that hosted the game with a line.
		/// </summary>
		public static void ExternalCall(string functionName, params object[] args) => Console.WriteLine("ExternalCall " + functionName + "(" + string.Join(", ", args) + ")");
	}

	public static class Host
	{
		internal class Coroutine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public int resumeFrame;
		}

		/// <summary>
		/// The builder of each level: it makes the scene's objects, as Unity's scene files would.
		/// </summary>
		public static Action[] scenes;
		public static List<GameObject> scene = new List<GameObject>();
		public static int frame;
		internal static List<GameObject> destroying = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static HashSet<string> errors = new HashSet<string>();

		public static void Reset()
		{
			scene.Clear();
			destroying.Clear();
			coroutines.Clear();
			touching.Clear();
			errors.Clear();
			frame = 0;
			Input.keys.Clear();
			Input.lastKeys.Clear();
			Input.axes.Clear();
			Input.mousePosition = default;
			GUI.drawn.Clear();
			GUI.clicks.Clear();
			GUI.typed = null;
			GUI.skin = null;
			Application.loadedLevel = 0;
			Application.levelToLoad = -1;
		}

		static List<MonoBehaviour> Behaviours(Func<MonoBehaviour, bool> which) => scene.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(which).ToList();

		/// <summary>
		/// Calls the message by name, public or private; one that returns IEnumerator runs as a
		/// coroutine. An exception is printed once, as Unity's console collapses it, and play goes on.
		/// </summary>
		static void Send(MonoBehaviour behaviour, string message, params object[] args)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				if (method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args) is IEnumerator routine)
					behaviour.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Report(behaviour, message, e.InnerException);
			}
		}

		static void Report(MonoBehaviour behaviour, string message, Exception e)
		{
			string line = behaviour.GetType().Name + "." + message + ": " + e.GetType().Name + ": " + e.Message;
			if (errors.Add(line))
				Console.Error.WriteLine(line);
		}

		/// <summary>
		/// Runs the coroutine up to its next yield: null waits a frame, WaitForSeconds until the
		/// first frame at least that long after.
		/// </summary>
		internal static void Resume(Coroutine coroutine)
		{
			coroutines.Remove(coroutine);
			try
			{
				if (!coroutine.routine.MoveNext())
					return;
			}
			catch (Exception e)
			{
				Report(coroutine.owner, coroutine.routine.GetType().Name, e);
				return;
			}
			float seconds = (coroutine.routine.Current as WaitForSeconds)?.seconds ?? 0;
			coroutine.resumeFrame = frame + Math.Max(1, (int)Math.Ceiling(seconds / Time.deltaTime - 0.001));
			coroutines.Add(coroutine);
		}

		internal static void Awake()
		{
			foreach (MonoBehaviour behaviour in Behaviours(b => !b.awoken))
			{
				behaviour.awoken = true;
				Send(behaviour, "Awake");
			}
		}

		/// <summary>
		/// Destroys every object not kept by DontDestroyOnLoad, builds the level, wakes its objects,
		/// then sends OnLevelWasLoaded to every behaviour.
		/// </summary>
		public static void Load(int level)
		{
			Application.levelToLoad = -1;
			scene.ForEach(o => o.destroyed = !o.kept);
			scene.RemoveAll(o => o.destroyed);
			scenes[level]();
			Application.loadedLevel = level;
			Awake();
			foreach (MonoBehaviour behaviour in Behaviours(b => true))
				Send(behaviour, "OnLevelWasLoaded", level);
		}

		/// <summary>
		/// Sends OnTriggerEnter to both objects of each pair of colliders that overlaps now and did
		/// not in the frame before.
		/// </summary>
		static void Triggers()
		{
			List<Collider> colliders = scene.SelectMany(o => o.components).OfType<Collider>().ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in colliders)
				foreach (Collider b in colliders)
					if (a.gameObject != b.gameObject && Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius && now.Add((a, b)) && !touching.Contains((a, b)))
						foreach (MonoBehaviour behaviour in a.gameObject.components.OfType<MonoBehaviour>().ToList())
							Send(behaviour, "OnTriggerEnter", b);
			touching = now;
		}

		/// <summary>
		/// One frame of 0.02 s: Start, FixedUpdate, triggers, Update, coroutines, OnGUI (once more
		/// before, as Unity's input event, when a click or typed text is queued), then Destroy, the
		/// keys noted for GetKeyDown, and a level that LoadLevel asked for.
		/// </summary>
		public static void Frame()
		{
			frame++;
			for (List<MonoBehaviour> fresh; (fresh = Behaviours(b => !b.started)).Count > 0;)
				foreach (MonoBehaviour behaviour in fresh)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			Behaviours(b => b.started).ForEach(b => Send(b, "FixedUpdate"));
			Triggers();
			Behaviours(b => b.started).ForEach(b => Send(b, "Update"));
			foreach (Coroutine coroutine in coroutines.ToList())
				if (!coroutine.owner)
					coroutines.Remove(coroutine);
				else if (coroutine.resumeFrame <= frame)
					Resume(coroutine);
			List<MonoBehaviour> drawing = Behaviours(b => b.started);
			if (GUI.clicks.Count > 0 || GUI.typed != null)
				drawing.ForEach(b => Send(b, "OnGUI"));
			GUI.drawn.Clear();
			GUI.clicks.Clear();
			GUI.typed = null;
			drawing.ForEach(b => Send(b, "OnGUI"));
			foreach (GameObject o in destroying)
			{
				o.destroyed = true;
				scene.Remove(o);
			}
			destroying.Clear();
			Input.lastKeys = new HashSet<KeyCode>(Input.keys);
			if (Application.levelToLoad >= 0)
				Load(Application.levelToLoad);
		}
	}
}
