/*
 * Turns held keys into static control state read elsewhere: throttle, steering flags and amounts,
 * the blend between aeroplane and helicopter mode, and the gear. Device tilt takes over when no
 * arrow key is held. W and S move the throttle stick's y, and that value is the throttle.
 */
using UnityEngine;

public class ControlHandler : MonoBehaviour {
	public static ControlHandler self;
	public ThrottleStick throttleStick;

	public static float throttleAmount;
	public static bool throttleDown;
	public static bool brakeDown;
	public static bool gear_forwards = true;

	public static bool leftDown;
	public static bool rightDown;
	public static bool upDown;
	public static bool downDown;
	public static float horzAmount;
	public static float vertAmount;

	public static bool osplane_enabled;
	public static float osPlaneAmount;
	public static bool tilt_enabled;

	public float stickSpeed = 0.025f;
	public float modeSpeed = 0.04f;
	public float tiltDeadZone = 0.1f;

	void Awake() {
		self = this;
	}

	public static void setForward(bool inForward) {
		gear_forwards = inForward;
	}

	void Update() {
		if(Input.GetKey(KeyCode.W)) {
			// Moving 0.025 per frame, clamped to 0..1, the stick takes 40 held frames for full
			// travel.
			throttleStick.pos.y = Mathf.Clamp(throttleStick.pos.y + stickSpeed, 0, 1);
		}
		if(Input.GetKey(KeyCode.S)) {
			throttleStick.pos.y = Mathf.Clamp(throttleStick.pos.y - stickSpeed, 0, 1);
		}
		throttleAmount = throttleStick.pos.y;

		leftDown = Input.GetKey(KeyCode.LeftArrow);
		rightDown = Input.GetKey(KeyCode.RightArrow);
		upDown = Input.GetKey(KeyCode.UpArrow);
		downDown = Input.GetKey(KeyCode.DownArrow);
		// Keys always give a full amount of 1; the direction is carried only by the flags.
		horzAmount = leftDown || rightDown ? 1 : 0;
		vertAmount = upDown || downDown ? 1 : 0;

		// Tilt is read only when no arrow key is down. With a dead zone of 0.1, tilt.x -0.3 sets
		// leftDown with horzAmount 0.3.
		if(tilt_enabled && horzAmount == 0 && vertAmount == 0) {
			Vector3 tilt = Input.acceleration;
			leftDown = tilt.x < -tiltDeadZone;
			rightDown = tilt.x > tiltDeadZone;
			upDown = tilt.y > tiltDeadZone;
			downDown = tilt.y < -tiltDeadZone;
			horzAmount = leftDown || rightDown ? Mathf.Abs(tilt.x) : 0;
			vertAmount = upDown || downDown ? Mathf.Abs(tilt.y) : 0;
		}

		if(Input.GetKeyDown(KeyCode.Space)) {
			osplane_enabled = !osplane_enabled;
		}
		// Moves 0.04 per frame toward 1 or 0, so a full switch between modes takes 25 frames.
		osPlaneAmount = Mathf.Clamp(osPlaneAmount + (osplane_enabled ? modeSpeed : -modeSpeed), 0, 1);

		if(Input.GetKeyDown(KeyCode.R)) {
			setForward(!gear_forwards);
		}
		// The throttle drives either forward thrust or the brake, never both; zero throttle sets
		// neither.
		throttleDown = gear_forwards && throttleAmount > 0;
		brakeDown = !gear_forwards && throttleAmount > 0;
	}
}
