// Stand-in for the Unity engine (UnityEngine.AnimationState): plain data, animates nothing.
namespace UnityEngine;

public class AnimationState {
	public float speed { get; set; } = 1;
}
