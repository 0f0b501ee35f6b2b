// Stand-in for the Unity engine (UnityEngine.Quaternion): plain work only, no rendering.
using System;

namespace UnityEngine;

public struct Quaternion {
	public float x;
	public float y;
	public float z;
	public float w;

	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

	public static Quaternion identity => new Quaternion(0, 0, 0, 1);

	public static Quaternion AngleAxis(float angle, Vector3 axis) {
		Vector3 n = axis.normalized;
		float half = angle * Mathf.Deg2Rad * 0.5f;
		float s = Mathf.Sin(half);
		return new Quaternion(n.x * s, n.y * s, n.z * s, Mathf.Cos(half));
	}

	public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
	public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

	public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

	/// <summary>
	/// A zero quaternion divides by zero here, giving NaN, whereas Unity returns identity for a
	/// near-zero magnitude.
	/// </summary>
	public static Quaternion Normalize(Quaternion q) {
		float n = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
		return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
	}

	public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
		Vector3 z = forward.normalized;
		if (z == Vector3.zero) return identity;
		Vector3 x = Vector3.Cross(upwards, z);
		if (x.sqrMagnitude < 1e-10f) {
			Vector3 axis = Vector3.Cross(Vector3.forward, z);
			return AngleAxis(Mathf.Atan2(axis.magnitude, z.z) * Mathf.Rad2Deg, axis);
		}
		x = x.normalized;
		return fromAxes(x, Vector3.Cross(z, x), z);
	}

	static Quaternion fromAxes(Vector3 a, Vector3 b, Vector3 c) {
		float trace = a.x + b.y + c.z;
		if (trace > 0) {
			float s = Mathf.Sqrt(trace + 1) * 2;
			return new Quaternion((b.z - c.y) / s, (c.x - a.z) / s, (a.y - b.x) / s, s / 4);
		}
		if (a.x > b.y && a.x > c.z) {
			float s = Mathf.Sqrt(1 + a.x - b.y - c.z) * 2;
			return new Quaternion(s / 4, (b.x + a.y) / s, (c.x + a.z) / s, (b.z - c.y) / s);
		}
		if (b.y > c.z) {
			float s = Mathf.Sqrt(1 + b.y - a.x - c.z) * 2;
			return new Quaternion((b.x + a.y) / s, s / 4, (c.y + b.z) / s, (c.x - a.z) / s);
		}
		float t = Mathf.Sqrt(1 + c.z - a.x - b.y) * 2;
		return new Quaternion((c.x + a.z) / t, (c.y + b.z) / t, t / 4, (a.y - b.x) / t);
	}

	public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
		a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

	public static Vector3 operator *(Quaternion q, Vector3 v) {
		Vector3 u = new Vector3(q.x, q.y, q.z);
		Vector3 t = 2 * Vector3.Cross(u, v);
		return v + q.w * t + Vector3.Cross(u, t);
	}

	public Vector3 eulerAngles {
		get {
			double qx = x, qy = y, qz = z, qw = w;
			double m00 = 1 - 2 * (qy * qy + qz * qz), m02 = 2 * (qx * qz + qw * qy);
			double m10 = 2 * (qx * qy + qw * qz), m11 = 1 - 2 * (qx * qx + qz * qz), m12 = 2 * (qy * qz - qw * qx);
			double m20 = 2 * (qx * qz - qw * qy), m22 = 1 - 2 * (qx * qx + qy * qy);
			double ex = Math.Asin(Math.Clamp(-m12, -1, 1));
			if (Math.Abs(m12) > 0.99999) return new Vector3(degrees(ex), degrees(Math.Atan2(-m20, m00)), 0);
			return new Vector3(degrees(ex), degrees(Math.Atan2(m02, m22)), degrees(Math.Atan2(m10, m11)));
		}
	}

	static float degrees(double radians) {
		float a = (float)(radians * 180 / Math.PI % 360);
		if (a < 0) a += 360;
		return a >= 360 ? a - 360 : a;
	}
}
