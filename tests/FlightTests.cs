/*
 * Flight tests: each calls Play.boot, starts level 1 and runs host frames, each 0.02 s of game
 * time at normal time scale. A test holds keys or uses the Play helpers that set a hover or a
 * throttle, then checks the controller's altitude and speed, part angles, rope, trails, toasts and
 * sounds.
 */
using UnityEngine;
using Xunit;

public class FlightTests {
	[Fact]
	public void throttleLiftsTheHelicopterWhoseWingsFoldWithTheGearSound() {
		Play.boot();
		Motorcycle_Controller plane = Play.startLevel(1);
		// 40 frames (0.8 s) of W, then 300 frames (6 s) with no keys, must still leave the plane
		// above 1.5 m.
		Play.frames(40, KeyCode.W);
		Play.frames(300);
		Assert.True(Motorcycle_Controller.altitude > 1.5f);
		// Angles read between 0 and 360, so the flap check above 315 wants a tilt of at most 45
		// degrees the negative way.
		Assert.True(plane.fold_left[0].transform.localEulerAngles.z > 45);
		Assert.True(plane.flap_left[0].transform.localEulerAngles.z > 315);
		Assert.NotEqual(0, plane.propellor1.transform.localEulerAngles.y);
		Assert.Contains(SoundHandler.self.gameObject.GetComponentsInChildren<AudioSource>(), source => source.isPlaying && source.clip == SoundHandler.self.clip_gear_up);
	}

	[Fact]
	public void theThrottleBandsSinkHoldAndClimb() {
		Play.boot();
		Motorcycle_Controller plane = Play.startLevel(1);
		// Each throttle starts from a fresh 3 m hover, so the runs are independent: after 100
		// frames (2 s), 0.3 must sink, 0.45 must hold within 0.1 m and 0.8 must climb, matching
		// the 0.4 and 0.55 band limits.
		foreach(float throttle in new float[] {0.3f, 0.45f, 0.8f}) {
			Play.hoverAt(plane, new Vector3(0, 3, 20));
			Play.throttle(throttle);
			Play.frames(100);
			float climb = plane.transform.position.y - 3;
			Assert.Equal(throttle > 0.55f ? 1 : throttle < 0.4f ? -1 : 0, climb > 0.1f ? 1 : climb < -0.1f ? -1 : 0);
		}
	}

	[Fact]
	public void aeroplaneModeFliesForward() {
		Play.boot();
		Motorcycle_Controller plane = Play.startLevel(1);
		Play.climbToAeroplaneMode();
		Play.frames(200);
		Assert.True(plane.transform.position.z > 10);
		Assert.True(Motorcycle_Controller.forwardSpeed > 3);
		Assert.True(Motorcycle_Controller.altitude > 0.3f);
	}

	[Fact]
	public void onTheGroundForwardGearTaxisForwardAndReverseGearBackward() {
		Play.boot();
		Motorcycle_Controller plane = Play.startLevel(1);
		Play.frames(1, KeyCode.Space);
		Play.frames(10, KeyCode.W);
		Play.frames(200);
		float forward = plane.transform.position.z;
		Assert.True(forward > 1);
		Assert.True(plane.onGround);

		Play.frames(1, KeyCode.R);
		Play.frames(400);
		Assert.False(ControlHandler.gear_forwards);
		Assert.True(plane.transform.position.z < forward - 1);
		Assert.True(Motorcycle_Controller.forwardSpeed < 0);
	}

	[Fact]
	public void theRopeDropsOnlyWhenHoveringLowAndSlowInHelicopterMode() {
		Play.boot();
		Motorcycle_Controller plane = Play.startLevel(1);
		Play.hoverAt(plane, new Vector3(0, 3, 45));
		Play.frames(10);
		Assert.Equal(0, plane.hangersOn);

		// 1.6 m drops the rope where 3 m did not; afterwards, forward velocity or a Space press
		// stows it within a frame.
		Play.hoverAt(plane, new Vector3(0, 1.6f, 45));
		Play.frames(10);
		Assert.True(plane.hangersOn > 0);
		Assert.True(plane.pickupState && plane.rope.activeSelf);

		plane.body.velocity = new Vector3(0, 0, 3);
		Play.frames(1);
		Assert.False(plane.pickupState || plane.rope.activeSelf);

		Play.hoverAt(plane, new Vector3(0, 1.6f, 45));
		Play.frames(1, KeyCode.Space);
		Play.frames(1);
		Assert.False(plane.pickupState || plane.rope.activeSelf);
	}

	[Fact]
	public void taxiingOnWaterShowsTheWaterTrails() {
		Play.boot();
		Motorcycle_Controller plane = Play.startLevel(1);
		plane.transform.position = new Vector3(0, 0.75f, -20);
		Play.frames(1, KeyCode.Space);
		Play.frames(50);
		Assert.False(plane.waterTrail1.activeSelf);
		Play.frames(10, KeyCode.W);
		Play.frames(50);
		Assert.True(plane.onWater);
		Assert.True(plane.waterTrail1.activeSelf && plane.waterTrail2.activeSelf && plane.waterTrailMiddle.activeSelf);
	}

	[Fact]
	public void droppingBelowTwoMetresWarnsOfLowAltitude() {
		Play.boot();
		Motorcycle_Controller plane = Play.startLevel(1);
		Play.hoverAt(plane, new Vector3(0, 4, 20));
		Play.frames(220);
		Assert.Equal("", Persistent.self.toast1.text);
		Play.throttle(0);
		// Polls for up to 100 frames, so the check doesn't depend on the exact frame the warning
		// appears.
		for(int i = 0; i < 100 && Persistent.self.toast1.text == ""; i++) {
			Play.frames(1);
		}
		Assert.Equal("Low Altitude!", Persistent.self.toast1.text);
		Assert.Contains(SoundHandler.self.gameObject.GetComponentsInChildren<AudioSource>(), source => source.isPlaying && source.clip == SoundHandler.self.clip_stall);
	}

	[Fact]
	public void theNeedlesFollowAltitudeAndForwardSpeed() {
		Play.boot();
		Motorcycle_Controller plane = Play.startLevel(1);
		Play.climbToAeroplaneMode();
		Play.frames(100);
		Assert.True(Motorcycle_Controller.forwardSpeed > 1);
		// The needles count down from 360 by 4 degrees per metre and 20 per unit of speed: 5 m
		// reads 340 and speed 2 reads 320, compared to one decimal place.
		Assert.Equal(360 - 4 * Motorcycle_Controller.altitude, MeshAltimeter.self.needleHolder.transform.localEulerAngles.z, 1);
		Assert.Equal(360 - 20 * Motorcycle_Controller.forwardSpeed, MeshVelo.self.needleHolder.transform.localEulerAngles.z, 1);
	}
}
