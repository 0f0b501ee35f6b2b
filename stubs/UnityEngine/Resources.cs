// Stand-in for the Unity engine (UnityEngine.Resources): there are no assets; a load gives a blank placeholder of that name.
namespace UnityEngine;

public static class Resources {
	public static Object Load(string path, System.Type systemTypeInstance) => (Object)System.Activator.CreateInstance(systemTypeInstance, path);

	/// <summary>
	/// This is done at once. In Unity the unload finishes later.
	/// </summary>
	public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
}
