// A plain stand-in for the Unity engine (not the engine): the frame, time, input, screen, stored
// settings and quality levels. The host builds the scenes, sets the input and calls Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyed = new List<GameObject>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float wake)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
		internal static int? levelToLoad;
		public static bool quit;

		// Set by the host: the log, objects created and destroyed, the scene builder, the physics step.
		public static Action<string> Log, Event;
		public static Action<int> LoadScene;
		public static Action Physics;

		static List<MonoBehaviour> Live() => objects.Where(o => o.activeInHierarchy)
			.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

		static object Call(Component target, string message, params object[] args)
		{
			MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { return method?.Invoke(target, method.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Log?.Invoke(e.InnerException.ToString()); return null; }
		}

		// Sends a physics message to every script on the object.
		public static void Send(GameObject target, string message, Collider other)
		{
			foreach (var b in target.components.OfType<MonoBehaviour>()) Call(b, message, other);
		}

		static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			try
			{
				if (routine.MoveNext())
					coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
			}
			catch (Exception e) { Log?.Invoke(e.ToString()); }
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (var b in Live().Where(b => !b.started))
			{
				b.started = true;
				if (Call(b, "Start") is IEnumerator routine) Step(b, routine);
			}
			Physics?.Invoke();
			foreach (var b in Live()) Call(b, "Update");
			// Coroutines of an inactive object wait here and carry on once it is active again,
			// unlike Unity, which stops them when the object is deactivated.
			var due = coroutines.Where(c => c.wake <= Time.time && c.owner.gameObject.activeInHierarchy).ToList();
			coroutines.RemoveAll(due.Contains);
			foreach (var c in due) Step(c.owner, c.routine);
			foreach (var b in Live()) Call(b, "LateUpdate");
			GUI.drawn.Clear();
			foreach (var b in Live()) Call(b, "OnGUI");

			foreach (var o in destroyed.Distinct().ToList())
			{
				objects.RemoveAll(x => Within(x.transform, o.transform));
				coroutines.RemoveAll(c => Within(c.owner.transform, o.transform));
				Event?.Invoke("destroyed " + o.name);
			}
			destroyed.Clear();
			if (levelToLoad is int level)
			{
				levelToLoad = null;
				objects.Clear();
				coroutines.Clear();
				Event?.Invoke("loaded scene " + level);
				LoadScene(level);
			}
		}

		static bool Within(Transform t, Transform root) => t != null && (t == root || Within(t.parent, root));
	}

	public static class Time
	{
		public static float time, deltaTime;
	}

	public static class Screen
	{
		public static int width, height;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration = new Vector3(0, 0, -1);
	}

	public static class Application
	{
		public static void LoadLevel(int index) => Engine.levelToLoad = index;
		public static void Quit() => Engine.quit = true;
	}

	// Kept in a plain text file, a "key=value" line each, in the working directory.
	public static class PlayerPrefs
	{
		const string File = "PlayerPrefs.txt";
		static readonly Dictionary<string, int> values = System.IO.File.Exists(File)
			? System.IO.File.ReadAllLines(File).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		/// <summary>
		/// Values reach the file only through Save. Unity also writes them when the application
		/// quits; this stub does not.
		/// </summary>
		public static void Save() => System.IO.File.WriteAllLines(File, values.Select(p => p.Key + "=" + p.Value));
	}

	// Fastest, Fast, Simple, Good, Beautiful, Fantastic.
	public static class QualitySettings
	{
		/// <summary>
		/// Always starts at 3 (Good), where Unity starts at the project's default level.
		/// </summary>
		static int level = 3;
		public static int GetQualityLevel() => level;
		/// <summary>
		/// applyExpensiveChanges is ignored here.
		/// </summary>
		public static void IncreaseLevel(bool applyExpensiveChanges = false) => level = Math.Min(level + 1, 5);
		public static void DecreaseLevel(bool applyExpensiveChanges = false) => level = Math.Max(level - 1, 0);
	}
}
