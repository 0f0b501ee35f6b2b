// Stand-in for the Unity engine (UnityEngine.Resources): there are no assets to unload.
namespace UnityEngine;

public static class Resources {
	public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
}
