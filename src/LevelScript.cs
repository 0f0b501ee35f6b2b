/*
 * Runs a level's progress as a static state machine that advances once per physics tick, through
 * starting, takeoff, flight, landing and finished; the two pinching states are declared but never
 * assigned here. During takeoff, tutorial hints play in a chain. Each hint has a shown/hidden flag
 * pair, so it is flashed once and dismissed once its control condition is met. Flight switches to
 * landing near the end point, and landing completes the level once the craft rests in the exit
 * area. All progress lives in static fields, so clearMe must run before a new level reuses them.
 */
using UnityEngine;

public class LevelScript : MonoBehaviour {
	
	public static LevelScript self;
	private static bool lastOnGround = true;

	public const int STATE_STARTING = 0;
	public const int STATE_PINCHING = 1;
	public const int STATE_TAKEOFF = 2;
	public const int STATE_FLIGHT = 3;
	public const int STATE_PINCHING2 = 4;
	public const int STATE_LANDING = 5;
	public const int STATE_FINISHED = 6;
	public static int state = STATE_STARTING;

	void Start () {
		self = this;
	}

	static bool validState() {
		return Motorcycle_Controller.goodToGo;
	}

	/// <summary>
	/// Wraps an angle in degrees into -180 to 180 by whole turns, e.g. 370 becomes 10 and -200
	/// becomes 160.
	/// </summary>
	private float normalisedRotation(float inRotation) {
		float a = inRotation;

		while (a < -180.0f) {
			a += 360.0f;
		}
		while (a > 180.0f) {
			a -= 360.0f;
		}

		return a;
	}

	/// <summary>
	/// Statics outlive scene loads, so without this reset, flags left over from the last level
	/// would skip hints or states.
	/// </summary>
	public static void clearMe() {
		state = STATE_STARTING;
		inPickupArea = false;
		lastInPickupArea = false;
		inExitArea = false;
		lastInExitArea = false;

		shown_hint_findexit = false;
		hidden_hint_findexit = false;

		shown_height_altitude = false;
		hidden_hint_altitude = false;

		shown_hint_hoverspeed = false;
		hidden_hint_hoverspeed = false;

		shown_hint_switchtoplane = false;
		hidden_hint_switchtoplane = false;

		shown_hint_reverse = false;
		hidden_hint_reverse = false;

		shown_hint_reduce = false;
		hidden_hint_reduce = false;

		shown_hint_back_to_chopper = false;
		hidden_hint_back_to_chopper = false;


		shown_hint_additional = false;
		hidden_hint_additional = false;

		script_frame_count = 0;

		start_timer_immediately = false;

		lastOnGround = true;
	}

	//pickup area
	public static bool inPickupArea;
	public static bool lastInPickupArea;
	//exit area
	public static bool inExitArea;
	/// <summary>
	/// Holds inExitArea as it was at the end of the previous landing tick; comparing the two
	/// detects entering and leaving the exit area.
	/// </summary>
	public static bool lastInExitArea;

	public static GameObject pickupTrigger;
	public static GameObject exitTrigger;

	public static bool start_timer_immediately = false;

	/// <summary>
	/// In each pair, shown means the hint was flashed and hidden means its condition was met, which
	/// lets the next step in the chain start.
	/// </summary>
	static bool shown_height_altitude = false;
	static bool hidden_hint_altitude = false;

	static bool shown_hint_hoverspeed = false;
	static bool hidden_hint_hoverspeed = false;

	static bool shown_hint_switchtoplane = false;
	static bool hidden_hint_switchtoplane = false;

	static bool shown_hint_reverse = false;
	static bool hidden_hint_reverse = false;

	static bool shown_hint_reduce = false;
	static bool hidden_hint_reduce = false;

	static bool shown_hint_findexit = false;
	static bool hidden_hint_findexit = false;

	static bool shown_hint_back_to_chopper = false;
	static bool hidden_hint_back_to_chopper = false;

	static bool shown_hint_additional = false;
	static bool hidden_hint_additional = false;

	/// <summary>
	/// Counts ticks since the last reset; the first hint waits for more than 60, and the
	/// landing-zone step resets it and then waits for more than 90.
	/// </summary>
	static int script_frame_count = 0;
	public static bool planeIsBackwards = false;

	float flickTime;
	/// <summary>
	/// States are tested in order within one pass, so a state set earlier is handled in the same
	/// tick, e.g. starting to takeoff to flight to landing when hints are off and the craft is near
	/// the end point.
	/// </summary>
	public void FixedUpdate () {
		//waiting to start
		if (state == STATE_STARTING && validState()) {
			Instructor.hideAllInstruction();
			state = STATE_TAKEOFF;
		}

		// Any level ID of 1 or more marks the tutorial finished, so the hint chain runs only on
		// level 0 unless forceTutorial is set.
		if (LevelManager.currentLevelID >= 1) {
			LevelManager.hasFinishedTutorial = true;
		}

		if (state == STATE_TAKEOFF && validState()) {
			//jump the start-->end if you want
			if(Persistent.inEditor && Input.GetKeyDown(KeyCode.B)) {
				// Editor-only shortcut that places the craft 5 units along the end point's up axis
				// plus 1 unit higher, facing back down that axis.
				Motorcycle_Controller.self.transform.position = AirportManager.currentEndPoint.transform.position+AirportManager.currentEndPoint.transform.up*5.0f+Vector3.up;
				Motorcycle_Controller.self.transform.forward =  AirportManager.currentEndPoint.transform.up*-1;
				state = STATE_FLIGHT;
				Instructor.hideAllInstruction();
			}

			if(	(!Persistent.disableHints && !LevelManager.hasFinishedTutorial)
			|| 	Persistent.forceTutorial){
				//tell us to push the throttle to full
				if(!shown_height_altitude) {
					if(script_frame_count > 60) {
						shown_height_altitude = true;

						Instructor.flashIndefinite("Push the throttle to full.", true, false, false, false, false, false, false, false, false);
					}
				}
				else if(!hidden_hint_altitude) {
					if(ControlHandler.throttleAmount > 0.8f) {
						hidden_hint_altitude = true;
						Instructor.hideAllInstruction();

						Instructor.flash("Gain a little height!", false, true, false, false, false, false, false, false, false);
					}
				}
				

				//switch to plane mode - when altitude high enough
				if(hidden_hint_altitude && !hidden_hint_switchtoplane) {
					// Starts only after the altitude hint is dismissed and ends when aeroplane
					// mode is enabled; each later step is gated the same way on the step before
					// it.
					if(!shown_hint_switchtoplane) {
						if(Motorcycle_Controller.altitude > 1.6f) {
							shown_hint_switchtoplane = true;

							Instructor.flashIndefinite("Switch to "+TT.blue("Aeroplane Mode")+" and "+TT.blue("Tilt Back!"), false, false, true, false, false, false, false, false, false);
						}
					}
					else {
						if(ControlHandler.osplane_enabled) {
							hidden_hint_switchtoplane = true;
							Instructor.hideAllInstruction();

							Instructor.flash("Head towards the radar "+TT.red("blip!"), false, false, false, false, true, false, false, false, false);
						}
					}
				}

				//switch to hover speed - when close enough to the mid-point
				if(hidden_hint_switchtoplane && !hidden_hint_hoverspeed) {
					if(!shown_hint_hoverspeed) {
						//2d distance to mid point
						Vector3 relative_position = Motorcycle_Controller.self.transform.position - AirportManager.currentMidPoint.transform.position;
						// The vertical part is zeroed, so an offset of (30, 50, 20) counts as
						// about 36.06 units and is not near the mid point.
						relative_position.Scale(new Vector3(1.0f, 0.0f, 1.0f));
						bool near_middle_point = relative_position.magnitude < 34.4f;

						if(near_middle_point) {
							shown_hint_hoverspeed = true;
							Instructor.flashIndefinite("Hover to save the stranded!", false, false, true, false, false, false, false, false, false);
						}
					}
					else {
						if(!ControlHandler.osplane_enabled) {
							// Cuts velocity to 5 percent, e.g. 20 units/s becomes 1.
							Motorcycle_Controller.self.body.velocity*=0.05f;
							hidden_hint_hoverspeed = true;
							Instructor.hideAllInstruction();

							Instructor.flash("Dethrottle to descent slowly", false, false, false, false, false, false, true, false, false);
						}
					}
				}

				//try hovering without landing
				if(hidden_hint_hoverspeed && !hidden_hint_additional) {
					if(!shown_hint_additional) {
						if(Motorcycle_Controller.altitude < 1.4f) {
							Instructor.flashIndefinite("Try "+TT.blue("hovering")+" without landing!", false, false, false, false, false, false, false, true, false);
							shown_hint_additional = true;
						}
					}
					else {
						// Both bounds are strict, so a throttle of 0.5 passes but 0.55 does not.
						if(ControlHandler.throttleAmount > 0.4f
						&& ControlHandler.throttleAmount < 0.55f) {
							hidden_hint_additional = true;
							Instructor.hideAllInstruction();
						}
					}
				}

				//now fly to arrow - when all are collected
				if(hidden_hint_additional && !hidden_hint_findexit) {
					if(!shown_hint_findexit) {
						// Once all passengers are collected, the camera looks at the end point
						// from the intro cube and snaps there, and the counter is zeroed to time
						// the wait below.
						if(Motorcycle_Controller.self.passengersCollected == Motorcycle_Controller.self.passengersToCollect) { 
							Instructor.hideAllInstruction();					

							Instructor.flashIndefinite("Now fly to the "+TT.green("Landing zone"), false, false, false, true, true, false, false, false, false);
							
							shown_hint_findexit = true;
							
							//set the camera to look at the exit
							CameraFollow2D.self.camLookTarget = AirportManager.currentEndPoint.transform;

							//mid-point for the cam
							CameraFollow2D.self.camPosTarget = Persistent.self.introCube;
							CameraFollow2D.instantUpdate();
							script_frame_count = 0;
						}
					}
					else {
						//wait for 1.5f
						if(script_frame_count > 90) {
							Instructor.hideAllInstruction();					
							
							Instructor.flash("Gain a little height!", false, true, false, false, false, false, false, false, false);
							hidden_hint_findexit = true;
						}
					}
				}

				//switch back to chopper mode
				if(hidden_hint_findexit && !hidden_hint_back_to_chopper) {
					// With hints active, dismissing this step is the only path from takeoff to
					// flight apart from the editor shortcut.
					if(!shown_hint_back_to_chopper) {
						if(Motorcycle_Controller.altitude > 1.6f) {
							Instructor.hideAllInstruction();
							Instructor.flashIndefinite("Switch back to "+TT.blue("Aeroplane Mode"), false, false, true, false, false, false, false, false, false);
							shown_hint_back_to_chopper = true;
						}
					}
					else {
						if(ControlHandler.osplane_enabled) {
							hidden_hint_back_to_chopper = true;
							Instructor.hideAllInstruction();

							Instructor.flash("Head towards the radar "+TT.green("blip!"), false, false, false, false, true, false, false, false, false);

							state = LevelScript.STATE_FLIGHT;
						}
					}
				}

				//show perform rescue if applicable
				if(Motorcycle_Controller.self.passengersCollected != Motorcycle_Controller.self.passengersToCollect) {
					// Unlike the checks above, this is a full 3D distance; the reminder is flashed
					// again on every tick while it holds.
					float dist_to_exit = (AirportManager.currentEndPoint.transform.position - Motorcycle_Controller.self.transform.position).magnitude;
					bool close_to_exit = dist_to_exit < 30.0f;

					if(close_to_exit) {
						Instructor.flash("Perform "+TT.red("rescue")+" before landing!", false, false, false, true, false, false, false, false, false);
					}
				}
			}
			else {
				state = STATE_FLIGHT;
			}

		}

		if (state == STATE_FLIGHT && validState()) {
			//jump the start-->end if you want
			if(Persistent.inEditor && Input.GetKeyDown(KeyCode.B)) {
				Motorcycle_Controller.self.transform.position = AirportManager.currentEndPoint.transform.position+AirportManager.currentEndPoint.transform.up*5.0f+Vector3.up;
				Motorcycle_Controller.self.transform.forward =  AirportManager.currentEndPoint.transform.up*-1;
				Instructor.hideAllInstruction();
			}

			// pastMiddle means within 35 horizontal units of the end point.
			Vector3 distanceToEndPoint = AirportManager.currentEndPoint.transform.position - Motorcycle_Controller.self.transform.position;
			distanceToEndPoint.Scale(new Vector3(1.0f, 0.0f, 1.0f));
			float distance = distanceToEndPoint.magnitude;

			bool pastMiddle = distance < 35.0f;

			//we are past our destination object
			if(pastMiddle) {
				//tell us to return to the plane to finish
				if(	(!Persistent.disableHints && !LevelManager.hasFinishedTutorial)
				|| 	Persistent.forceTutorial) {
					// Arriving in aeroplane mode shows the hover hint, and landing waits until
					// that mode is turned off; arriving out of it goes straight to landing.
					if(!shown_hint_reduce) {
						if(ControlHandler.osplane_enabled) {
							shown_hint_reduce = true;

							Instructor.flashIndefinite("Hover onto the "+TT.blue("landing zone")+"!", false, false, true, false, false, false, false, false, false);
						}
						else {
							shown_hint_reduce = true;
							hidden_hint_reduce = true;

							Instructor.hideAllInstruction();

							state = STATE_LANDING;
						}
					} 
					else {
						if(!hidden_hint_reduce && !ControlHandler.osplane_enabled) {
							hidden_hint_reduce = true;
							Instructor.hideAllInstruction();

							state = STATE_LANDING;

							LevelManager.hasFinishedTutorial = true;
						}
					}
				}
				else {
					state = STATE_LANDING;
				}
			}

			//special state for the 'won victory crash course' level
			if(LevelManager.currentLevelID == 20) {
				// Level 20 enters landing on every flight tick, whatever the distance.
				state = STATE_LANDING;
			}
		}

		if (state == STATE_LANDING) {
			float speedMag = Motorcycle_Controller.self.body.velocity.magnitude;
			// Both a speed below 1 and ground contact are needed to finish.
			bool hasSlowedDown = speedMag < 1.0f && Motorcycle_Controller.self.onGround;

			// True only on the first landing tick inside the exit area, so beacons are cleared
			// once per entry.
			if(inExitArea && !lastInExitArea) {
				exitTrigger.GetComponent<BoardingTriggers>().clearBeacons();
			}


			//change body target
			if(LevelManager.currentLevelID==0
			&& ControlHandler.osplane_enabled) {
				//from inside to outside
				if(lastInExitArea && !inExitArea && !shown_hint_reverse) {
					// On level 0 in aeroplane mode, leaving the exit area shows this hint once; it
					// is dismissed when gear_forwards is false or the brake is down.
					shown_hint_reverse = true;

					Instructor.flashIndefinite("Reverse if you overshoot", false, false, false, false, false, true, false, false, false);
				}

				if(shown_hint_reverse) {
					if(!hidden_hint_reverse) {
						if(!ControlHandler.gear_forwards || ControlHandler.brakeDown)
						{
							Instructor.hideAllInstruction();
							hidden_hint_reverse = true;
						}
					}
				}
			}

			if(inExitArea && hasSlowedDown) {
				//on the ground
				state = STATE_FINISHED;
				LevelManager.hasFinishedTutorial = true;
				LevelManager.LevelComplete();
			}


			lastInExitArea = inExitArea;

		}

		script_frame_count++;
	}
}
