// Stand-in for the Unity engine (UnityEngine.Physics): raycasts against axis-aligned boxes and the plain physics step.
using System.Collections.Generic;

namespace UnityEngine;

public static class Physics {
	public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

	/// <summary>
	/// Only solid boxes can be hit here. Unity's default raycast also hits trigger colliders and
	/// other collider shapes.
	/// </summary>
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
		hitInfo = new RaycastHit();
		bool found = false;
		Vector3 d = direction.normalized;
		foreach (BoxCollider box in solidBoxes()) {
			Bounds b = box.bounds;
			if (((1 << box.gameObject.layer) & layerMask) == 0 || b.Contains(origin)) continue;
			float enter = 0, exit = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++) {
				if (d[i] == 0) {
					if (origin[i] < b.min[i] || origin[i] > b.max[i]) exit = -1;
					continue;
				}
				float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
				if (t1 > t2) (t1, t2) = (t2, t1);
				if (t1 > enter) { enter = t1; axis = i; }
				exit = Mathf.Min(exit, t2);
			}
			if (axis < 0 || enter > exit || enter > maxDistance || (found && enter >= hitInfo.distance)) continue;
			hitInfo = new RaycastHit { point = origin + d * enter, distance = enter, collider = box };
			found = true;
		}
		return found;
	}

	static List<BoxCollider> solidBoxes() {
		List<BoxCollider> boxes = new List<BoxCollider>();
		foreach (Component component in Host.components)
			if (component is BoxCollider box && !box.isTrigger && !box.destroyed && box.gameObject.activeInHierarchy) boxes.Add(box);
		return boxes;
	}

	internal static void step() {
		List<BoxCollider> boxes = solidBoxes();
		foreach (Component component in Host.components.ToArray())
			if (component is Rigidbody body && !body.destroyed && body.gameObject.activeInHierarchy) body.step(boxes);
	}

	internal static float groundUnder(Vector3 point, List<BoxCollider> boxes, Transform body) {
		float top = float.NegativeInfinity;
		foreach (BoxCollider box in boxes) {
			Bounds b = box.bounds;
			Vector3 low = b.min, high = b.max;
			if (!box.transform.IsChildOf(body) && point.x >= low.x && point.x <= high.x && point.z >= low.z && point.z <= high.z && high.y <= point.y + 0.001f)
				top = Mathf.Max(top, high.y);
		}
		return top;
	}
}
