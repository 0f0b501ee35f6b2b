// Stand-in for the Unity engine (UnityEngine.Collider): plain data for the plain physics (see Physics).
namespace UnityEngine;

public class Collider : Component {
	public bool isTrigger { get; set; }
	public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
}
