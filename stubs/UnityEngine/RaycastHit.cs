// Stand-in for the Unity engine (UnityEngine.RaycastHit): plain work only, no rendering.
namespace UnityEngine;

public struct RaycastHit {
	public Vector3 point { get; set; }
	public float distance { get; set; }
	public Collider collider { get; internal set; }
}
