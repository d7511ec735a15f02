// Stand-in for the Unity engine, not the engine itself: the host's frame loop and levels, time,
// input, logging and resources. Host is what a program that lays out levels in code calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static HashSet<Object> doomed = new HashSet<Object>();
		internal static Dictionary<int, (string name, Action layout)> levels = new Dictionary<int, (string, Action)>();
		internal static int? pendingLevel;
		static List<(MonoBehaviour owner, IEnumerator routine, float wake)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Set by Application.Quit: the host's run ends.
		public static bool quit;

		public static void Level(int index, string name, Action layout)
		{
			levels[index] = (name, layout);
		}

		// Keeps an object out of the level; Instantiate copies it in.
		public static GameObject Prefab(GameObject original)
		{
			objects.Remove(original);
			return original;
		}

		// Ends every object and level, for a new run in the same process.
		public static void Reset()
		{
			foreach (GameObject g in objects.ToList())
			{
				Object.DestroyImmediate(g);
			}
			levels.Clear();
			routines.Clear();
			Physics2D.touching.Clear();
			Input.held.Clear();
			Input.last.Clear();
			pendingLevel = null;
			quit = false;
			Time.time = 0;
			Application.loadedLevel = 0;
		}

		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Broadcast("Start");
			Broadcast("FixedUpdate");
			Physics2D.Step();
			Broadcast("Update");
			foreach (var r in routines.Where(r => r.wake <= Time.time).ToList())
			{
				routines.Remove(r);
				if (r.owner != null)
				{
					Resume(r.owner, r.routine);
				}
			}
			foreach (Object o in doomed.Where(o => o.destroyAt <= Time.time).ToList())
			{
				Object.DestroyImmediate(o);
			}
			if (pendingLevel != null)
			{
				int index = pendingLevel.Value;
				pendingLevel = null;
				foreach (GameObject g in objects.Where(g => !g.kept).ToList())
				{
					Object.DestroyImmediate(g);
				}
				Application.loadedLevel = index;
				levels[index].layout();
			}
			Input.last = new HashSet<KeyCode>(Input.held);
		}

		internal static IEnumerable<GameObject> Active()
		{
			return objects.Where(g => g.activeInHierarchy);
		}

		// Start goes once to each script not yet started, the other messages to those started.
		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Active().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
			{
				if (b != null && b.enabled && b.gameObject.activeInHierarchy && b.started != (message == "Start"))
				{
					b.started = true;
					Send(b, message);
				}
			}
		}

		// Messages are found on private methods too; an exception is logged and the frame goes on.
		internal static void Send(Component target, string message, params object[] args)
		{
			var key = (target.GetType(), message);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			try
			{
				method?.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				routines.Add((owner, routine, Time.time + (wait == null ? 0 : wait.seconds)));
			}
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get { return Host.levels[loadedLevel].name; } }

		// The load takes effect at the end of the frame.
		public static void LoadLevel(int index)
		{
			Host.pendingLevel = index;
		}

		public static void LoadLevel(string name)
		{
			Host.pendingLevel = Host.levels.First(l => l.Value.name == name).Key;
		}

		public static void Quit()
		{
			Host.quit = true;
		}
	}

	public enum KeyCode { Space, Escape, LeftArrow, RightArrow, Mouse0, Mouse1 }

	// The host says which keys are held and where the mouse is, in pixels.
	public static class Input
	{
		public static HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> last = new HashSet<KeyCode>();
		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return held.Contains(key) && !last.Contains(key);
		}

		public static float GetAxis(string axisName)
		{
			return axisName != "Horizontal" ? 0 : (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
		}
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 600;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine(message);
		}

		// There is no renderer to draw on.
		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}
	}

	// Files under the game's Resources folder, found by their path without extension.
	public static class Resources
	{
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Path.GetFileName(path);
			return Directory.Exists(folder) && Directory.EnumerateFiles(folder, file + ".*").Any() ? new AudioClip { name = file } : null;
		}
	}
}
