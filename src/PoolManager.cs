/*
 * init caches the three radar icon materials by name, and make builds a named GameObject whose
 * MeshRenderer shares the cached material of that name. Any other name throws, as does a call made
 * before init.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolManager {
	static Dictionary<string, Material> icons;

	public static void init() {
		icons = new Dictionary<string, Material>();
		foreach(string iconName in new string[] {"radarsphere", "radarbonk", "radarline"}) {
			icons[iconName] = (Material)Resources.Load(iconName, typeof(Material));
		}
	}

	public static GameObject make(string inName) {
		GameObject icon = new GameObject(inName);
		icon.AddComponent<MeshRenderer>().material = icons[inName];
		return icon;
	}
}
