// Stand-in for the Unity engine (UnityEngine.ForceMode): Unity's names and values.
namespace UnityEngine;

public enum ForceMode {
	Force = 0,
	Acceleration = 5,
}
