// Stand-in for the Unity engine (UnityEngine.Screen): a fixed 800x480 screen, nothing is drawn.
namespace UnityEngine;

public static class Screen {
	public static int width => 800;
	public static int height => 480;
}
