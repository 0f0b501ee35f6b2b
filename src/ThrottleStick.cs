/*
 * The throttle stick's position; ControlHandler keeps y within 0..1.
 */
using UnityEngine;

public class ThrottleStick : MonoBehaviour {
	public Vector2 pos;
}
