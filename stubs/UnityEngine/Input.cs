// Stand-in for Unity's Input, Screen, Application, PlayerPrefs and Resources: input is set by the example or a
// test; PlayerPrefs is a typed store saved to a file whose path is a setting; Resources returns the prefabs
// the scene registered, else a blank texture for a placeholder file in src/Resources/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Input comes only from the public sets and arrays that the example or a test fills; KeyCode
	/// here knows Escape alone, unlike Unity's full list of keys.
	/// </summary>
	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static HashSet<string> keys = new HashSet<string>();
		public static HashSet<KeyCode> keyCodesUp = new HashSet<KeyCode>();
		public static HashSet<int> mouseDown = new HashSet<int>(), mouseUp = new HashSet<int>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Touch[] touches = new Touch[0];

		internal static void Reset() { keys.Clear(); keyCodesUp.Clear(); mouseDown.Clear(); mouseUp.Clear(); axes.Clear(); touches = new Touch[0]; }
		// Presses and releases last one frame.
		internal static void EndFrame() { keyCodesUp.Clear(); mouseDown.Clear(); mouseUp.Clear(); }

		public static int touchCount { get { return touches.Length; } }
		public static bool GetKey(string name) { return keys.Contains(name); }
		public static bool GetKeyUp(KeyCode k) { return keyCodesUp.Contains(k); }
		public static bool GetMouseButtonDown(int b) { return mouseDown.Contains(b); }
		public static bool GetMouseButtonUp(int b) { return mouseUp.Contains(b); }
		/// <summary>
		/// An axis that was never set reads 0 in this stub, unlike Unity, which throws for an axis
		/// name not set up in its input settings.
		/// </summary>
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
	}

	public static class Screen
	{
		public static int width = 960, height = 640;
		/// <summary>
		/// The full-screen flag is ignored here, unlike Unity, which also switches full-screen
		/// mode; only width and height change.
		/// </summary>
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; }
		public static void SetResolution(int w, int h, bool full, int refreshRate) { SetResolution(w, h, full); }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> store = new Dictionary<string, object>();
		// The file Save() writes and Load() reads back; a setting, so tests use their own.
		public static string path = Path.Combine(Path.GetTempPath(), "playerprefs.txt");
		public static int saves;

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int def) { return store.TryGetValue(key, out object v) && v is int i ? i : def; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float def) { return store.TryGetValue(key, out object v) && v is float f ? f : def; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string def) { return store.TryGetValue(key, out object v) && v is string s ? s : def; }
		public static void SetInt(string key, int v) { store[key] = v; }
		public static void SetFloat(string key, float v) { store[key] = v; }
		public static void SetString(string key, string v) { store[key] = v; }
		public static bool HasKey(string key) { return store.ContainsKey(key); }
		public static void DeleteAll() { store.Clear(); }
		public static IEnumerable<KeyValuePair<string, object>> All { get { return store.OrderBy(p => p.Key, StringComparer.Ordinal); } }

		public static void Save()
		{
			saves++;
			File.WriteAllLines(path, store.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t" +
				(p.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : ("" + p.Value).Replace("\\", "\\\\").Replace("\n", "\\n"))));
		}

		// What a new start of the game sees: the last saved file, or nothing.
		public static void Load()
		{
			store.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				string v = string.Join("\t", p.Skip(2));
				if (p[0] == "i") store[p[1]] = int.Parse(v);
				else if (p[0] == "f") store[p[1]] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
				else store[p[1]] = v.Replace("\\n", "\n").Replace("\\\\", "\\");
			}
		}
	}

	public static class Resources
	{
		public static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		// Where the placeholder files are: src/Resources/ beside the build.
		public static string folder = FindFolder();
		public static List<string> loaded = new List<string>();

		static string FindFolder()
		{
			for (string d = AppContext.BaseDirectory; d != null; d = Path.GetDirectoryName(d))
			{
				if (Directory.Exists(Path.Combine(d, "Resources"))) return Path.Combine(d, "Resources");
				if (Directory.Exists(Path.Combine(d, "src", "Resources"))) return Path.Combine(d, "src", "Resources");
			}
			return "Resources";
		}

		public static Object Load(string name)
		{
			loaded.Add(name);
			if (prefabs.TryGetValue(name, out Object o)) return o;
			if (Directory.Exists(folder) && Directory.EnumerateFiles(folder, name + ".*").Any()) return new Texture2D { name = name };
			return null;
		}
	}
}
