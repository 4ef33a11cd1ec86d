// Stand-in for the Unity engine: the player loop, time, input, stored preferences, the cursor, the
// application and scene loading, all driven by the host program.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// The scene's objects and the player loop; the host calls Frame once a frame.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> scene = new();
		internal static readonly List<(MonoBehaviour behaviour, string method, float time)> invokes = new();
		internal static readonly List<Object> destroys = new();

		public static GameObject[] Live() => scene.Where(g => g.activeSelf).ToArray();

		/// <summary>
		/// Calls Awake on a new object's MonoBehaviours when it is active.
		/// </summary>
		internal static void Awake(GameObject g)
		{
			if (g.activeSelf)
				foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray())
					m.Call("Awake");
		}

		/// <summary>
		/// Start for each new enabled MonoBehaviour, then Update, then the Invokes that are due, then the
		/// pending Destroys; then the frame's input is cleared.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour m in Running())
				if (!m.started)
				{
					m.started = true;
					m.Call("Start");
				}
			foreach (MonoBehaviour m in Running())
				if (m.started)
					m.Call("Update");
			foreach (var i in invokes.Where(i => i.time <= Time.time).ToArray())
			{
				invokes.Remove(i);
				if (scene.Contains(i.behaviour.gameObject))
					i.behaviour.Call(i.method);
			}
			foreach (Object o in destroys)
				if (o is Component c)
					c.gameObject.components.Remove(c);
				else
					scene.Remove((GameObject)o);
			destroys.Clear();
			Input.Clear();
		}

		static IEnumerable<MonoBehaviour> Running() =>
			Live().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray())
				.Where(m => m.enabled && m.gameObject.activeSelf && scene.Contains(m.gameObject));
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime => time;
	}

	public enum KeyCode { A, D, S, W, Space, Escape }

	/// <summary>
	/// What the host feeds holds for the next frame only.
	/// </summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> down = new(), up = new();
		static bool click;
		static float mouseX;

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static bool GetMouseButtonDown(int button) => button == 0 && click;
		public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : 0;

		public static void Press(KeyCode key) => down.Add(key);
		public static void Release(KeyCode key) => up.Add(key);
		public static void Click() => click = true;
		public static void MoveMouse(float x) => mouseX = x;

		internal static void Clear()
		{
			down.Clear();
			up.Clear();
			click = false;
			mouseX = 0;
		}
	}

	/// <summary>
	/// Kept in memory for as long as the program runs.
	/// </summary>
	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, object> values = new();

		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key) => (int)values[key];
		public static void SetInt(string key, int value) => values[key] = value;
		public static float GetFloat(string key) => (float)values[key];
		public static void SetFloat(string key, float value) => values[key] = value;
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class Application
	{
		public static event Action quitting;

		public static void Quit()
		{
			Console.WriteLine("quit");
			quitting?.Invoke();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// How the host builds each scene, by name.
		/// </summary>
		public static readonly Dictionary<string, Action> scenes = new();

		/// <summary>
		/// Ends the scene's objects and their pending Invokes, builds the named scene and wakes its objects.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			Console.WriteLine("scene: " + sceneName);
			Engine.scene.Clear();
			Engine.invokes.Clear();
			Engine.destroys.Clear();
			scenes[sceneName]();
			foreach (GameObject g in Engine.scene.ToArray())
				Engine.Awake(g);
		}
	}
}
