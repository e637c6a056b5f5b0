// Helpers the scene builders share: a fresh engine and PlayerPrefs, objects with components, and printing.
using System;
using System.Globalization;
using UnityEngine;

public static class Scene
{
	// A new, empty scene; PlayerPrefs are kept in the file given (a test's own), or a fresh store.
	public static void New(string prefsPath = null)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		Resources.prefabs.Clear();
		Resources.loaded.Clear();
		HutongGames.PlayMaker.Fsm.all.Clear();
		AdMobAndroid.calls.Clear();
		Store.calls.Clear();
		Store.paid = false;
		UnityEngine.Random.InitState(1);
		if (prefsPath != null) PlayerPrefs.path = prefsPath;
		PlayerPrefs.DeleteAll();
	}

	public static GameObject Make(string name, string tag = null, Transform parent = null, Vector3? position = null)
	{
		var g = new GameObject(name);
		if (tag != null) g.tag = tag;
		if (parent != null) g.transform.parent = parent;
		if (position != null) g.transform.position = position.Value;
		return g;
	}

	public static T Add<T>(GameObject g) where T : Component { return g.AddComponent<T>(); }

	// Applies key=value arguments to PlayerPrefs (ints where they parse, else strings).
	public static void Prefs(string[] args)
	{
		foreach (string a in args)
		{
			int eq = a.IndexOf('=');
			if (eq < 0) continue;
			string k = a.Substring(0, eq), v = a.Substring(eq + 1);
			if (int.TryParse(v, out int i)) PlayerPrefs.SetInt(k, i);
			else if (float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) PlayerPrefs.SetFloat(k, f);
			else PlayerPrefs.SetString(k, v);
		}
	}

	public static string Arg(string[] args, string key, string def)
	{
		foreach (string a in args) if (a.StartsWith(key + "=")) return a.Substring(key.Length + 1);
		return def;
	}

	public static string F(Vector3 v) { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", v.x, v.y, v.z); }
}
