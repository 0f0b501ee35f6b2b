// Stand-in for the Unity engine (UnityEngine.WheelCollider): keeps its body above the boxes under it (see Rigidbody).
namespace UnityEngine;

public class WheelCollider : Collider {
	public float radius { get; set; } = 0.5f;
	public Vector3 center { get; set; }
	public WheelFrictionCurve forwardFriction { get; set; }
	public WheelFrictionCurve sidewaysFriction { get; set; }
	public float brakeTorque { get; set; }

	public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * (2 * radius));
}
