// Stand-in for the PlayerPrefsX add-on: string arrays kept in PlayerPrefs for real.
using UnityEngine;

public static class PlayerPrefsX
{
	public static string[] GetStringArray(string key)
	{
		if (!PlayerPrefs.HasKey(key + ":length")) return new string[0];
		string[] values = new string[PlayerPrefs.GetInt(key + ":length")];
		for (int i = 0; i < values.Length; i++) values[i] = PlayerPrefs.GetString(key + ":" + i);
		return values;
	}

	// With no array saved under the key, an array of defaultSize holding defaultValue.
	public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key + ":length")) return GetStringArray(key);
		string[] values = new string[defaultSize];
		for (int i = 0; i < defaultSize; i++) values[i] = defaultValue;
		return values;
	}
}
