// Stand-in for the Unity engine (UnityEngine.Behaviour): plain work only, no rendering.
namespace UnityEngine;

public class Behaviour : Component {
	public bool enabled { get; set; } = true;
}
