// Stand-in for the Unity engine (UnityEngine.Mathf): plain work only, no rendering.
using System;

namespace UnityEngine;

public static class Mathf {
	public const float PI = (float)Math.PI;
	public const float Deg2Rad = PI / 180f;
	public const float Rad2Deg = (float)(180 / Math.PI);

	public static float Abs(float f) => Math.Abs(f);
	public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
	public static float Min(float a, float b) => a < b ? a : b;
	public static float Max(float a, float b) => a > b ? a : b;
	public static float Sin(float f) => (float)Math.Sin(f);
	public static float Cos(float f) => (float)Math.Cos(f);
	public static float Sqrt(float f) => (float)Math.Sqrt(f);
	public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
}
