// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): kept in memory, nothing is saved to disk.
using System.Collections.Generic;

namespace UnityEngine;

public static class PlayerPrefs {
	static Dictionary<string, int> values = new Dictionary<string, int>();

	public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int value) ? value : defaultValue;
	public static void SetInt(string key, int value) => values[key] = value;
	public static void DeleteAll() => values.Clear();
	public static void Save() { }
}
