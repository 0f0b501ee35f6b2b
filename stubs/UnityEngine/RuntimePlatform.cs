// Stand-in for the Unity engine (UnityEngine.RuntimePlatform): plain work only, no rendering.
namespace UnityEngine;

public enum RuntimePlatform {
	OSXEditor = 0,
	WindowsEditor = 7,
	IPhonePlayer = 8,
	Android = 11,
	LinuxPlayer = 13,
}
