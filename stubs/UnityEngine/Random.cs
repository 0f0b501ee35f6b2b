// Stand-in for the Unity engine (UnityEngine.Random): a fixed seed, so that runs repeat.
namespace UnityEngine;

public static class Random {
	static uint state = 2463534242;

	public static float value {
		get {
			state ^= state << 13;
			state ^= state >> 17;
			state ^= state << 5;
			return (state >> 8) / (float)(1 << 24);
		}
	}
}
