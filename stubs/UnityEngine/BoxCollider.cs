// Stand-in for the Unity engine (UnityEngine.BoxCollider): an axis-aligned box, rotation ignored.
namespace UnityEngine;

public class BoxCollider : Collider {
	public Vector3 center { get; set; }
	public Vector3 size { get; set; } = Vector3.one;

	public override Bounds bounds {
		get {
			Vector3 s = Vector3.Scale(size, transform.lossyScale);
			return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
		}
	}
}
