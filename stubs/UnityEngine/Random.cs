// Stand-in for the Unity engine (UnityEngine.Random): a fixed seed, so that runs repeat.
namespace UnityEngine;

public static class Random {
	static System.Random generator = new System.Random(1234);

	public static float value => generator.Next(1 << 24) / (float)(1 << 24);
}
