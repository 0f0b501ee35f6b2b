// Stand-in for the Unity engine (UnityEngine.Application): scenes are built in code by the host (see Host).
namespace UnityEngine;

public static class Application {
	public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

	public static void LoadLevel(int index) => Host.levelToLoad = index;

	public static AsyncOperation LoadLevelAdditiveAsync(int index) {
		AsyncOperation operation = new AsyncOperation();
		Host.additiveLoads.Add((index, operation));
		return operation;
	}
}
