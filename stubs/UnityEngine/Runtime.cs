// Stand-in of the Unity engine (not Unity): time, scenes, preferences, input and log, and the host's
// side (EngineHost) that the start uses to run the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>Kept across scene loads.</summary>
		public static float timeScale = 1;
		/// <summary>The frame time times timeScale.</summary>
		public static float deltaTime { get; internal set; }
	}

	/// <summary>Waits that many seconds of scaled time; at timeScale 0 it never ends.</summary>
	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		/// <summary>Takes effect at the end of the frame: the scene's objects go, statics stay.</summary>
		public static void LoadLevel(int index) { EngineHost.pendingLevel = index; }
		public static void LoadLevel(string name) { LoadLevel(EngineHost.SceneIndex(name)); }
		public static void Quit() { EngineHost.Record("quit"); EngineHost.quit = true; }
		/// <summary>The phone's browser is not here: the address is only recorded.</summary>
		public static void OpenURL(string url) { EngineHost.Record("url: " + url); }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) { int value; return values.TryGetValue(key, out value) ? value : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { Escape }

	public struct Touch
	{
		public TouchPhase phase;
		/// <summary>Which finger: the same from the touch's beginning to its end.</summary>
		public int fingerId;
		public Vector2 position;
	}

	/// <summary>What the host fed in for this frame.</summary>
	public static class Input
	{
		public static int touchCount { get { return EngineHost.touches.Count; } }
		public static Touch[] touches { get { return EngineHost.touches.ToArray(); } }
		public static bool GetKeyDown(KeyCode key) { return EngineHost.keys.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { EngineHost.Record("log: " + message); }
	}

	/// <summary>
	/// The host's side: scenes registered by build index and name, frames stepped with a given
	/// frame time, touches and keys fed in, and what the stand-ins recorded.
	/// </summary>
	public static class EngineHost
	{
		class Routine { public MonoBehaviour owner; public IEnumerator body; public float wait; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Touch> touches = new List<Touch>();
		internal static readonly List<KeyCode> keys = new List<KeyCode>();
		internal static int? pendingLevel;
		static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();

		/// <summary>Sounds, log lines, addresses opened, quit, script errors; the reader clears it.</summary>
		public static readonly List<string> records = new List<string>();
		public static bool quit;
		public static IEnumerable<GameObject> sceneObjects { get { return objects.ToArray(); } }

		public static void AddScene(int index, string name, Action build) { scenes[index] = new KeyValuePair<string, Action>(name, build); }
		public static void Touch(Vector2 position, TouchPhase phase, int fingerId = 0) { touches.Add(new Touch { position = position, phase = phase, fingerId = fingerId }); }
		public static void Key(KeyCode key) { keys.Add(key); }
		internal static void Record(string line) { records.Add(line); }

		internal static int SceneIndex(string name)
		{
			foreach (var scene in scenes)
				if (scene.Value.Key == name) return scene.Key;
			return -1;
		}

		/// <summary>Loads a scene now: the old scene's objects and coroutines go, then the new one is built.</summary>
		public static void LoadLevel(int index)
		{
			pendingLevel = null;
			if (!scenes.ContainsKey(index)) { Record("error: no scene " + index); return; }
			foreach (GameObject o in objects.ToArray()) DestroyNow(o);
			routines.Clear();
			destroys.Clear();
			Application.loadedLevel = index;
			scenes[index].Value();
		}

		/// <summary>
		/// One frame: Start for new scripts, Update for active ones, then coroutines and destroys.
		/// True when the frame ended by loading a scene.
		/// </summary>
		public static bool Step(float frameTime)
		{
			Time.deltaTime = frameTime * Time.timeScale;
			foreach (Routine routine in routines) routine.wait -= Time.deltaTime;
			for (int i = 0; i < destroys.Count; i++) destroys[i] = new KeyValuePair<Object, float>(destroys[i].Key, destroys[i].Value - Time.deltaTime);

			var scripts = new List<MonoBehaviour>();
			foreach (GameObject o in objects.ToArray())
				if (o.activeInHierarchy)
					foreach (Component c in o.components.ToArray())
						if (c is MonoBehaviour script && script.enabled) scripts.Add(script);
			foreach (MonoBehaviour script in scripts)
				if (!script.started) { script.started = true; Call(script, "Start"); }
			foreach (MonoBehaviour script in scripts)
				if (script && script.gameObject.activeInHierarchy) Call(script, "Update");

			foreach (Routine routine in routines.ToArray())
				if (routine.wait <= 1e-4f && routines.Contains(routine)) Resume(routine);
			foreach (var destroy in destroys.ToArray())
				if (destroy.Value <= 1e-4f) { destroys.Remove(destroy); DestroyNow(destroy.Key); }

			touches.Clear();
			keys.Clear();
			if (pendingLevel == null) return false;
			LoadLevel(pendingLevel.Value);
			return true;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Resume(routine);
		}

		static void Resume(Routine routine)
		{
			if (!routine.owner || !Guard(routine.body.MoveNext)) { routines.Remove(routine); return; }
			var wait = routine.body.Current as WaitForSeconds;
			routine.wait = wait != null ? wait.seconds : 0;
		}

		internal static void DestroyLater(Object obj, float delay) { destroys.Add(new KeyValuePair<Object, float>(obj, delay)); }

		static void DestroyNow(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject gameObject)
			{
				objects.Remove(gameObject);
				foreach (Component c in gameObject.components) c.destroyed = true;
				foreach (Transform child in gameObject.transform) DestroyNow(child.gameObject);
			}
			else if (obj is Component component)
				component.gameObject.components.Remove(component);
		}

		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		/// <summary>Calls Start or Update; the lookup is kept per class, as it runs every frame.</summary>
		static void Call(MonoBehaviour script, string method)
		{
			string key = script.GetType().FullName + "." + method;
			MethodInfo found;
			if (!messages.TryGetValue(key, out found))
				messages[key] = found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (found != null) Guard(() => { found.Invoke(script, null); return true; });
		}

		/// <summary>As in Unity, a script's exception is logged and the frame goes on.</summary>
		static bool Guard(Func<bool> run)
		{
			try { return run(); }
			catch (Exception e)
			{
				Exception cause = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				Record("exception: " + cause.GetType().Name + ": " + cause.Message);
				return false;
			}
		}
	}
}
