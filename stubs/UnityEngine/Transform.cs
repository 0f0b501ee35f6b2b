// Stand-in for the Unity engine (UnityEngine.Transform): plain work only, no rendering.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component, IEnumerable {
	internal List<Transform> children = new List<Transform>();
	internal Transform parentTransform;

	internal Transform() { }

	bool isRoot => (object)parentTransform == null;

	public Vector3 localPosition { get; set; }
	public Quaternion localRotation { get; set; } = Quaternion.identity;
	public Vector3 localScale { get; set; } = Vector3.one;

	public Transform parent {
		get => parentTransform;
		set {
			// Keeps world position and rotation but leaves localScale alone, unlike Unity's parent
			// setter, which also adjusts localScale to keep the world scale.
			Vector3 keptPosition = position;
			Quaternion keptRotation = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
			position = keptPosition;
			rotation = keptRotation;
			Host.awakePending();
		}
	}

	public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

	/// <summary>
	/// A per-axis product that ignores rotations, unlike Unity's lossyScale under rotated
	/// non-uniform parents.
	/// </summary>
	public Vector3 lossyScale => isRoot ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

	public Vector3 position {
		get => isRoot ? localPosition : parentTransform.TransformPoint(localPosition);
		set => localPosition = isRoot ? value : parentTransform.InverseTransformPoint(value);
	}

	public Quaternion rotation {
		get => isRoot ? localRotation : parentTransform.rotation * localRotation;
		set => localRotation = isRoot ? value : Quaternion.Inverse(parentTransform.rotation) * value;
	}

	public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
	public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

	public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value, Vector3.up); }
	public Vector3 up => rotation * Vector3.up;
	public Vector3 right => rotation * Vector3.right;

	public Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);

	public Vector3 InverseTransformPoint(Vector3 point) {
		Vector3 scale = lossyScale;
		Vector3 local = Quaternion.Inverse(rotation) * (point - position);
		return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
	}

	public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;

	public void LookAt(Transform target) => LookAt(target.position);

	public void LookAt(Vector3 worldPosition) {
		Vector3 direction = worldPosition - position;
		if (direction != Vector3.zero) rotation = Quaternion.LookRotation(direction, Vector3.up);
	}

	public bool IsChildOf(Transform other) {
		for (Transform t = this; (object)t != null; t = t.parentTransform)
			if ((object)t == other) return true;
		return false;
	}
}
