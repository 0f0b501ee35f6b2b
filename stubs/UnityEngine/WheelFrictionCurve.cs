// Stand-in for the Unity engine (UnityEngine.WheelFrictionCurve): a plain value, no tyre model.
namespace UnityEngine;

public struct WheelFrictionCurve {
	public float stiffness { get; set; }
}
