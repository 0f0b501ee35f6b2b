/*
 * Each LateUpdate, moves the camera a share of the way to its target (ease 0.1 closes a tenth of
 * the gap) and aims it. instantUpdate jumps the whole way.
 */
using UnityEngine;

public class CameraFollow2D : MonoBehaviour {
	public static CameraFollow2D self;
	public GameObject camPosTarget;
	public Transform camLookTarget;
	public float ease = 0.1f;

	void Awake() {
		self = this;
	}

	void LateUpdate() {
		follow(ease);
	}

	public static void instantUpdate() {
		self.follow(1);
	}

	void follow(float inAmount) {
		if(camPosTarget != null) {
			transform.position += (camPosTarget.transform.position - transform.position) * inAmount;
		}
		if(camLookTarget != null) {
			transform.LookAt(camLookTarget);
		}
	}
}
