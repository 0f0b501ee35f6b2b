// Stand-in for the Unity engine (UnityEngine.Time): the host loop advances it by 0.02 s of unscaled time a frame.
namespace UnityEngine;

public static class Time {
	internal static float frameDelta = 0.02f;

	public static float deltaTime => Host.inFixedStep ? fixedDeltaTime : frameDelta;
	public static float fixedDeltaTime => 0.02f;
	public static float time { get; internal set; }
	public static int frameCount { get; internal set; }
	public static float timeScale { get; set; } = 1;
}
