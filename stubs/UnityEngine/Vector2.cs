// Stand-in for the Unity engine (UnityEngine.Vector2): plain work only, no rendering.
using System;
using System.Globalization;

namespace UnityEngine;

public struct Vector2 {
	public float x;
	public float y;

	public Vector2(float x, float y) { this.x = x; this.y = y; }

	public static Vector2 zero => new Vector2(0, 0);

	public float magnitude => Mathf.Sqrt(x * x + y * y);
	public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

	public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
	public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
	public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
	public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
}
