// Stand-in for the Unity engine (UnityEngine.Rigidbody): a plain physics step (see Physics), no collisions but wheels on boxes.
using System.Collections.Generic;

namespace UnityEngine;

public class Rigidbody : Component {
	Vector3 force;
	Vector3 acceleration;

	public float mass { get; set; } = 1;
	public Vector3 velocity { get; set; }
	public Vector3 angularVelocity { get; set; }
	public bool isKinematic { get; set; }
	public RigidbodyConstraints constraints { get; set; }
	public Vector3 position { get => transform.position; set => transform.position = value; }

	public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);

	public void AddForce(Vector3 force, ForceMode mode) {
		if (mode == ForceMode.Force) this.force += force;
		else acceleration += force;
	}

	internal void step(List<BoxCollider> boxes) {
		// Only FreezeAll is honoured here, while Unity freezes each flagged axis. This step also
		// skips Unity's default angular drag of 0.05.
		if (!isKinematic && constraints != RigidbodyConstraints.FreezeAll) {
			float dt = Time.fixedDeltaTime;
			velocity += (Physics.gravity + force / mass + acceleration) * dt;
			WheelCollider[] wheels = gameObject.GetComponentsInChildren<WheelCollider>();
			float[] ground = new float[wheels.Length];
			for (int i = 0; i < wheels.Length; i++) ground[i] = Physics.groundUnder(wheels[i].bounds.center, boxes, transform);
			transform.position += velocity * dt;
			float spin = angularVelocity.magnitude;
			if (spin > 0) transform.rotation = Quaternion.Normalize(Quaternion.AngleAxis(spin * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation);
			float lift = 0;
			for (int i = 0; i < wheels.Length; i++) lift = Mathf.Max(lift, ground[i] - (wheels[i].bounds.center.y - wheels[i].radius));
			if (lift > 0) {
				transform.position += new Vector3(0, lift, 0);
				if (velocity.y < 0) velocity = new Vector3(velocity.x, 0, velocity.z);
			}
		}
		force = Vector3.zero;
		acceleration = Vector3.zero;
	}
}
