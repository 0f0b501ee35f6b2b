// Stand-in for the Unity engine (UnityEngine.Input): the host says which keys are held each frame.
using System.Collections.Generic;

namespace UnityEngine;

public static class Input {
	internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
	internal static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();

	public static bool GetKey(KeyCode key) => held.Contains(key);
	public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
	public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && heldBefore.Contains(key);
	public static int touchCount => 0;
	public static bool multiTouchEnabled { get; set; } = true;
	public static Vector3 acceleration { get; set; }
}
