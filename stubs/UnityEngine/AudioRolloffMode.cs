// Stand-in for the Unity engine (UnityEngine.AudioRolloffMode): plain data, no sound.
namespace UnityEngine;

public enum AudioRolloffMode {
	Logarithmic = 0,
	Linear = 1,
	Custom = 2,
}
