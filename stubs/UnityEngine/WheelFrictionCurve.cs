// Stand-in for the Unity engine (UnityEngine.WheelFrictionCurve): plain values, no tyre model.
namespace UnityEngine;

public struct WheelFrictionCurve {
	public float extremumSlip { get; set; }
	public float extremumValue { get; set; }
	public float asymptoteSlip { get; set; }
	public float asymptoteValue { get; set; }
	public float stiffness { get; set; }
}
