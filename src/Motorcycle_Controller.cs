/*
 * Flies one player craft that blends aeroplane and helicopter physics on a Rigidbody with four
 * WheelColliders, and also runs the HUD text, the rescue rope, the ground tracers and the static
 * crash, finish and timeout flags. Start places the rig at the selected start point, freezes the
 * body and points the camera at it; Update registers the load once, turns a crash request into the
 * crashed state and drives the engine sound pitch. FixedUpdate unlocks the body after the first
 * frames, then on each step runs dampenPlane, doCombined, doAirplane, doHelicopter and
 * doAnimations in that order. doCombined measures altitude and ground contact for the later steps,
 * and doAirplane and doHelicopter each write the speeds it reads on the next step. The mode blend
 * is read from ControlHandler.osPlaneAmount on every step, and the static self points at the last
 * non-fake instance that finished Start.
 */
using UnityEngine;

public class Motorcycle_Controller : MonoBehaviour {
	
	public const float MIN_PICKUP_DISTANCE=3;

    /// <summary>
    /// When set, the force and torque calls in doAirplane and in the wind push are skipped. Both
    /// flags are cleared at the start of each non-crash fixed step, before any force routine runs.
    /// </summary>
    private bool cancelPlaneForces;
    private bool cancelHeliForces;

    /// <summary>
    /// Recomputed on every step in doAnimations. It is true only when passengers are hanging on,
    /// not all are collected, the craft is airborne at altitude 2 or below, plane mode is off and
    /// speed is at most 1.5.
    /// </summary>
    public bool pickupState;
    public GameObject rope;
    public GameObject ropeMarker;

    /// <summary>
    /// passengersCollected and passengersToCollect drive pastMidPoint and the "Saved" HUD text.
    /// hangersOn decides whether the rope can show.
    /// </summary>
    public int hangersOn;
    public int passengersCollected;
    public int passengersToCollect;
    
    /// <summary>
    /// Paired by index with tracerMarkers. The loop runs over tracers.Length, so tracerMarkers
    /// needs at least as many entries.
    /// </summary>
    public GameObject[] tracers;
    public GameObject[] tracerMarkers;

    /// <summary>
    /// Read from the first marker's x scale in Start. Every marker's scale then pulses around this
    /// value while tracers are shown.
    /// </summary>
    private float tracerMarkerInitialScale;
    public Material tracerMat;

	//dynamic parts
	public GameObject engineBit;

    //other runway bikes
    public bool isFake;
    public Renderer[] skinSources;
    public GameObject santaHat;

    /// <summary>
    /// doLagRotation runs only while this is true. Start forces it false for fake bikes.
    /// </summary>
    bool lagRotator=false;

    //propellor animation
    public GameObject projector;
    public GameObject propellor1;
    public GameObject propellor2;
    public GameObject propellor3;
    public GameObject propellor4;

    //Actual real parts
    public Rigidbody body;
    public WheelCollider wheel_front_left;
    public WheelCollider wheel_front_right;
    public WheelCollider wheel_rear_left;
    public WheelCollider wheel_rear_right;

	//Visual wings
    public GameObject[] flap_left;
    public GameObject[] flap_right;
    public GameObject[] flap_mid;
    
    /// <summary>
    /// Eased toward the target by 1/20 of the gap per step in doAnimations. The fold pair below
    /// eases by 1/15.
    /// </summary>
    private float flap_targ;
    private float flap_actual;

    public GameObject[] fold_left;
    public GameObject[] fold_right;
    public GameObject[] fold_mid;

    private float fold_targ;
    private float fold_actual;



	//Wing flaps
    public GameObject[] wingFlaps_Left;
    public GameObject[] wingFlaps_Right;

	//Elevators
    public GameObject elevators;
    public GameObject elevators2;

	//Rudder
    public GameObject rudder;
    public GameObject rudder2;

	//Wing flap targs
    public float aileronLtarg = 0;
    public float aileronRtarg = 0;
    public float elevatorsTarg = 0;
    public float rudderTarg = 0;

    public float aileronLactual = 0;
    public float aileronRactual = 0;
    public float elevatorsActual = 0;
    public float rudderActual = 0;

	//camera
    public GameObject camTargPos;
    public GameObject camTargPosUP;

    //Misc constants
    float maxSpeed = 6;

    /// <summary>
    /// Scales the aeroplane thrust in doAirplane along with fixedDeltaTime, the engine value and
    /// the blend.
    /// </summary>
    float forwardForce = 1200;
    public float upwardForce = 420;
    public float hoverForce = 50;
    /// <summary>
    /// A touchdown whose falling speed from the previous step is above this value calls
    /// LevelManager.LevelCrash.
    /// </summary>
    float maxFallingSpeed = 0.8f;

    public float chaseOverride = 3;
    /// <summary>
    /// Multiplies the roll, pitch and yaw rates in both doAirplane and doHelicopter.
    /// </summary>
    public float sluggishnessOverride = 1;

    [HideInInspector]
    public bool locked = true;

    /// <summary>
    /// Shared by the altitude and water raycasts in doCombined, so each probe overwrites the
    /// previous result.
    /// </summary>
    RaycastHit hit;

    AudioSource audioSource;
    /// <summary>
    /// Falls by 2 per second in Update and is clamped to 0.5–1.8 before pitchPercent is added to it
    /// to give the audio pitch.
    /// </summary>
    float pitch = 0.8f;

    AudioSource waterSource;
    AudioClip waterClip;

    /// <summary>
    /// Set at the end of Start. The static helpers pause, unpause, getFixedFrameCount and
    /// pastMidPoint reach the instance through it and do nothing useful while it is null.
    /// </summary>
    public static Motorcycle_Controller self;

    public GameObject waterTrail1;
    public GameObject waterTrail2;
    public GameObject waterTrailMiddle;

    static string tempID = "";

    /// <summary>
    /// Lets the first touchdown after spawning, when the craft settles onto the ground, pass
    /// without the touch sound.
    /// </summary>
    bool ignoreLandingSoundOnce = true;

        
    /// <summary>
    /// Set when the start point is above height 12. The engine then starts at full and the throttle
    /// stick is pinned fully forward for the first five fixed steps so the craft does not drop.
    /// </summary>
    bool skyStart=false;

    /// <summary>
    /// The first Update only reports the load to LevelManager and returns, so all other Update work
    /// begins one frame later.
    /// </summary>
    bool didRegister = false;

    /// <summary>
    /// The two shares always add up to 1. Aeroplane forces scale by airplanePercent and helicopter
    /// forces by helicopterPercent.
    /// </summary>
    float airplanePercent;
    float helicopterPercent = 1;

    /// <summary>
    /// These flags are static, so they outlive the instance. Start resets them so a new level does
    /// not inherit a crash or finish, and a timeoutCount of -1 means no countdown is running.
    /// </summary>
    static void resetGameFlags() {
        crash = false;
        crashed=false;
        finished=false;
        doingTimeout=false;
        timeoutCount=-1;
    }
    
/// <summary>
/// Fake bikes stop after becoming kinematic. The player craft is snapped to the ground, moved to
/// the start point, given a water audio source and left frozen until FixedUpdate unlocks it.
/// </summary>
void Start () {

        tempID = Random.value.ToString();

        if(isFake) {

            lagRotator = false;
            body.isKinematic = true;
            
			return;
		}

        // The ray hits only layers 12, 10 and 4. Every ground probe in this class uses the same
        // mask.
        int layerMask = 1 << 12 | 1 << 10 | 1 << 4; //layer 12,10 and 4
        RaycastHit hitVert;



        // If ground lies within 8 units below, the body is set 0.25 above the hit point so the
        // wheels start resting on it.
        if (Physics.Raycast(body.transform.position, Vector3.up * -1, out hitVert,8f, layerMask))
        {
            body.transform.position = hitVert.point + Vector3.up * 0.25f;
        }

        // Guarded because a craft without markers keeps a scale of 0 and skips the pulse base.
        if (tracerMarkers != null && tracerMarkers.Length > 0)
        {
            tracerMarkerInitialScale = tracerMarkers[0].transform.localScale.x;
        }



        resetGameFlags();

        setSkin(AirportManager.selectedAirplaneId);
        
        

        // Moves and turns the parent, so the whole rig goes to the start point together with the
        // body.
        if(AirportManager.currentStartPoint!=null) {
			transform.parent.transform.position = AirportManager.currentStartPoint.transform.position;
			transform.parent.transform.rotation = AirportManager.currentStartPoint.transform.rotation;
    
            // Here engineTargAeroplane and enginePercentAeroplane both start at 1 instead of
            // easing up from 0.
            if (AirportManager.currentStartPoint.transform.position.y>12) {
                engineTargAeroplane = 1f;
                enginePercentAeroplane = 1f;
                skyStart = true;
                Debug.Log("skystart");
            }
		}

        //water sound
        if (SoundHandler.self != null)
        {
            // Created only when SoundHandler is present, so waterSource can stay null, which is
            // why pause and unpause test it.
            waterSource = gameObject.AddComponent<AudioSource>();
            waterSource.rolloffMode = AudioRolloffMode.Linear;
            waterSource.playOnAwake = false;
            waterSource.clip = SoundHandler.self.clip_water_external;
        }
        



        bikePos = 0;

        //stop from playing test from wrong entry point
        if(!LevelManager.has_selected_one_level) {
            Destroy(gameObject.transform.parent.gameObject);
            return;
        }

		//initial

		body.constraints = RigidbodyConstraints.FreezeAll;
        Input.multiTouchEnabled = true;
        crash = false;
        crashed = false;

        // The unlock in FixedUpdate needs locked true, isControllable false and frameCount above
        // 1, so these three lines set that state up.
        isControllable=false;

		locked = true;
		
		CameraFollow2D.self.camLookTarget = body.transform;
		CameraFollow2D.self.camPosTarget = camTargPos;

		// Moves the camera straight onto its targets so the first frame does not sweep in from
		// elsewhere.
		CameraFollow2D.instantUpdate();

		// Engine audio lives on the body. Update sets its pitch and pause and unpause set its
		// volume.
		audioSource = body.GetComponent<AudioSource>();

        self = this;
    
	}
    /// <summary>
    /// Time limits listed in level order, with the level number in each comment, so index 0 belongs
    /// to level 1. Levels 21 to 30 all get 500.
    /// </summary>
    public static float[] timeArray = {
                                             /*1*/ 70,
                                             /*2*/ 85,
                                            /*3*/  90,
                                            /*4*/  140,
                                            /*5*/  150,
                                            /*6*/  110,
                                            /*7*/  50,
                                            /*8*/  50,
                                            /*9*/  210,
                                            /*10*/ 160,
                                            /*11*/ 60,
                                            /*12*/ 140,
                                            /*13*/ 50,
                                            /*14*/ 50,
                                            /*15*/ 100,

                                            /*16*/ 80,
                                            /*17*/ 80,
                                              /*18*/ 100,
                                              /*19*/ 140,
                                              /*20*/110,
                                            //tourney
                                            /*21*/ 500,
                                            /*22*/ 500,
                                            /*23*/ 500,
                                            /*24*/ 500,
                                            /*25*/ 500,
                                            /*26*/ 500,
                                            /*27*/500, 
                                            /*28*/500, 
                                            /*29*/500, 
                                            /*30*/500, 
                                            };

    public static float timeAllowed=120;
    public static float timeLeft = 120;

	public static float bikePos=0;

    /// <summary>
    /// Shared by all instances and reset in Start. It is false until the body is unlocked and false
    /// again after a crash or finish.
    /// </summary>
    public static bool isControllable = true;

    public static float forwardSpeed=0;

    /// <summary>
    /// crash is the request set by setCrashed, and crashed is set once Update has handled it.
    /// hasCrashed is true as soon as either is set.
    /// </summary>
    static bool crash = false;
    static bool crashed = false;

    static bool finished = false;
    
    /// <summary>
    /// FixedUpdate counts timeoutCount down once per step while it is above -1, and calls
    /// LevelManager.LevelComplete on the step it reaches -1.
    /// </summary>
    static bool doingTimeout = false;
    static int timeoutCount=-1;

    public static float altitude=0;

    /// <summary>
    /// True once every passenger is collected and at least one was needed. It is always false when
    /// there is no live instance.
    /// </summary>
    public static bool pastMidPoint { get{

        if(self == null) {
            return false;
        }

        return self.passengersCollected == self.passengersToCollect && self.passengersToCollect >0;
    }
    }

    private int crashCounter=0;

    /// <summary>
    /// True only while the craft is controllable, neither finished nor crashed, with no timeout
    /// running and the level playing. It gates the HUD refresh, no-fly warnings and engine sound.
    /// </summary>
    public static bool goodToGo { get {

        return isControllable && 
                !hasFinished && 
                !hasCrashed && 
                !doingTimeout && 
                LevelManager.playing;
    
    }

    }

    public bool isGoodToGo() {
        return goodToGo;
    }
	
   /// <summary>
   /// Sets only the request. The next Update turns it into crashed, clears the camera target and
   /// removes control, provided control was still held.
   /// </summary>
   public static void setCrashed() {
       crash = true;	
   }

   /// <summary>
   /// Also removes control, so goodToGo turns false at once and the engine sound fades.
   /// </summary>
   public static void setFinished() {
       finished = true;
       isControllable=false;
   }

public static bool hasFinished { get {

        return finished;
    }
    }
public static bool hasCrashed { get {
      return crash || crashed;
        }
    }
    public static bool isDoingTimeout { get {
        return doingTimeout;
    }
    }

    int frameCount=0;

    /// <summary>
    /// After the crash delay a restart needs at least one Update with no touches, so a touch held
    /// through the crash cannot restart the level on its own.
    /// </summary>
    bool had_a_small_period_where_nothing_was_getting_touched = false;

    /// <summary>
    /// Stays at -1 while the craft is outside a no-fly zone. Entering sets it to 10, and
    /// FixedUpdate shows a warning and lowers it once per 100 fixed steps, so eleven checks (10
    /// down to 0) pass before the drop to -1 crashes the level.
    /// </summary>
    int noFlyTimer = -1;


    /// <summary>
    /// Only acts while goodToGo, so entering a zone after a crash or finish starts no countdown.
    /// </summary>
    public void inNoFlyZone() {
        if(isGoodToGo()) {
            noFlyTimer =10;
        }
    }

    /// <summary>
    /// Clears any running countdown and tells the player the zone is safe.
    /// </summary>
    public void outNoFlyZone() {
        if(isGoodToGo()) {
            noFlyTimer =-1;
            Persistent.Toast("Safe Zone");
        }
    }
    bool paused = false;

    /// <summary>
    /// Runs per rendered frame and handles registration, restart after a crash, crash bookkeeping
    /// and the engine sound. The physics work happens in FixedUpdate.
    /// </summary>
    void Update()
    {
        if (isFake) {
            return;
        }


        if(!didRegister) {
            didRegister=true;
            LevelManager.RegisterBikeDidLoad();
            return;
        }

        // Counts rendered frames since the crash was handled. It returns to 0 whenever crashed is
        // false.
        if (crashed)
        {
            crashCounter++;
        }
        else
        {
            crashCounter = 0;
        }

        if (LevelManager.playing && !LevelManager.loading)
        {
            Persistent.checkEscapeKeyForExitScreen();
        }



        // The restart check starts more than 30 frames after the crash, and from then on the
        // throttle button restarts the level.
        if (crashCounter > 30)
        {
            if (Input.touchCount == 0)
            {
                had_a_small_period_where_nothing_was_getting_touched = true;
            }

            if (had_a_small_period_where_nothing_was_getting_touched == true)
            {
                // Check for button touch.
                bool restart = false;
                if (ControlHandler.throttleDown)
                {
                    restart = true;
                }

                if (restart == true)
                {
                    LevelManager.restartLevel();
                }
            }
        }

        //miss
        if (isControllable && crash && !crashed) {

            CameraFollow2D.self.camLookTarget = null;

            GoogleAnalytics.LogEvent("Crash on level: " + LevelManager.currentLevelID);

            isControllable = false;
            crashed = true;		
       
        }


		// The sound targets the aeroplane engine value while goodToGo and 0 otherwise, so the
		// pitch falls after a crash or finish.
		if(!goodToGo) {
			pitchTarg = 0;
		}
		else if (onGround) {
            pitchTarg = enginePercentAeroplane;
		}
		else {
            pitchTarg = enginePercentAeroplane;
		}

		// Closes 1/10 of the gap per frame. From 0 toward 1 it reads 0.1, then 0.19, then 0.271.
		pitchPercent += (pitchTarg - pitchPercent) / 10f;
	
		pitch = Mathf.Clamp(pitch-Time.deltaTime*2f,0.5f,1.8f);

		audioSource.pitch = pitch+pitchPercent;
		
		// Read by FixedUpdate for the unlock (above 1) and for the HUD refresh rate.
		frameCount ++;

    }

    /// <summary>
    /// Stops the game clock and mutes both sources. Update keeps running while Time.timeScale is 0.
    /// </summary>
    public static void pause()
    {
        Time.timeScale = 0;

        if (self != null)
        {
            self.paused = true;
            self.audioSource.volume = 0;

			if (self.waterSource) {
				self.waterSource.volume = 0;
			}
        }

    }
    /// <summary>
    /// Sets the time scale back to 1 and the volumes to full, without restoring whatever values
    /// were in place before pause.
    /// </summary>
    public static void unpause()
    {
        Time.timeScale = 1;

        if (self != null)
        {
            self.paused = false;
            self.audioSource.volume = 1;

			if (self.waterSource) {
				self.waterSource.volume = 1;
				
			}
        }

    }

    /// <summary>
    /// Returns -1 when no instance is live, so callers can tell it apart from a real count.
    /// </summary>
    public static int getFixedFrameCount()
    {
        if (self != null)
            return self.fixedFrameCount;
        else
            return -1;
    }


    int fixedFrameCount=0;

    /// <summary>
    /// Setting this makes the next fixed step refresh the HUD even when the frame count is not a
    /// multiple of 10. It is cleared after that refresh.
    /// </summary>
    bool forceUpdateCounter=false;

    /// <summary>
    /// Formats a time with one decimal. For example 0.05 gives "0.0", 0.5 gives "#.#" output ".5"
    /// and then "0.5", 3 gives "3" and then "3.0", and 12.34 gives "12.3".
    /// </summary>
    static string formatTime(float inVal) {
        string result = inVal.ToString("#.#");

        if (inVal < 0.1f) {
            result = "0.0";
        }
        else if (inVal < 1)
        {
            result = "0"+result;
        }

        if (result.IndexOf(".") == -1) {
            result += ".0";
        }

        return result;
    }

    //update rotator
    int rotationCount=-1;
    int rotationIndex=0;
    int outfitIndex=0;

    /// <summary>
    /// When the count reaches -1 it is reset to 80, the body is put 4 units above
    /// "start_&lt;index&gt;_a", the index cycles through 0–7 and the skin cycles through outfits
    /// 0–4.
    /// </summary>
    void doLagRotation() {
        if (rotationCount > -1)
        {
            rotationCount--;
            if (rotationCount == -1)
            {
                rotationCount = 80;
                GameObject parentObject = GameObject.Find("start_" + rotationIndex + "_a");
                body.transform.position = parentObject.transform.position + Vector3.up*4;
                rotationIndex++;
                if (rotationIndex == 8)
                {
                    rotationIndex = 0;
                }
                setSkin(outfitIndex % 5);
                outfitIndex++;
            }
        }
    }
    
    /// <summary>
    /// Reads the blend first, so fake bikes get it too, then handles the sky start, the timeout,
    /// the unlock, the no-fly countdown, the HUD text and the physics chain.
    /// </summary>
    void FixedUpdate() {




        airplanePercent = ControlHandler.osPlaneAmount;
        helicopterPercent = 1 - airplanePercent;

        if(lagRotator) {
            doLagRotation();
        }

        if(isFake) {
            return;
        }

        //full throttle for a sky start
        if(skyStart && fixedFrameCount<5 && ControlHandler.self && ControlHandler.self.throttleStick) {
            ControlHandler.self.throttleStick.pos = new Vector2(0,1);
        }

        

        if (timeoutCount > -1) {
            timeoutCount--;
            if (timeoutCount == -1) {
                LevelManager.LevelComplete();
            }
        }

		if(!paused) {

			// Releases the body on the first fixed step after two rendered frames. The engine
			// sound starts only when a level was chosen.
			if(locked && !isControllable && frameCount>1) {
				locked=false;
				isControllable=true;
				body.constraints=RigidbodyConstraints.None;
                if (LevelManager.has_selected_one_level)
                {
                    audioSource.Play();
                }
			}
		
            if (goodToGo) {


                // Checked once per 100 fixed steps. Even and odd counts show the two warnings in
                // turn, and the step that lowers the count to -1 crashes the level with the
                // out-of-bounds reason.
                if (fixedFrameCount % 100 == 0)
                {
                    if (noFlyTimer > -1)
                    {

                        if (noFlyTimer % 2 == 0)
                        {
                            Persistent.Toast("Turn back! (" + noFlyTimer + ")");
                        }
                        else
                        {
                            Persistent.Toast("Low Cabin Pressure! (" + noFlyTimer + ")");
                        }



                        noFlyTimer--;
                        if (noFlyTimer == -1)
                        {
                            Persistent.crash_reason = Persistent.CRASH_REASON_OOB;
                            LevelManager.LevelCrash();
                        }
                    }
                }


                // Keyed to the rendered frame counter, so it fires on each fixed step that sees a
                // multiple of 10, which can be more or fewer than once per ten fixed steps.
                if (frameCount % 10 == 0 || forceUpdateCounter) {
				
			        forceUpdateCounter=false;


                    if (AirportManager.currentEndPoint != null)
                    {
                        // Level 20 always shows "Free Play". Otherwise the rescue count shows
                        // until everyone is aboard, and then the distance to the end point.
                        if (LevelManager.currentLevelID == 20)
                        {
                            MooHud.setText("Free Play");
                        }
                        else if (hangersOn > 0 || passengersCollected > 0)
                        {
                            if (!pastMidPoint)
                            {

                                MooHud.setText("Saved: " + TT.red("" + passengersCollected) + "/" + TT.blue("" + passengersToCollect));

                            }
                            else
                            {

                                // The distance is cut to an integer before scaling, so 12.7 units
                                // gives 12 and is shown as 120m.
                                float distance = (AirportManager.currentEndPoint.transform.position - self.transform.position).magnitude;



                                MooHud.setText(string.Format("Distance: {0}", TT.blue(TT.formatLargeCurrency((int)distance * 10) + "m")));
                            }
                        }
                        else if (pastMidPoint)
                        {
                            float distance = (AirportManager.currentEndPoint.transform.position - self.transform.position).magnitude;

                                

                                MooHud.setText(string.Format("Distance: {0}", TT.blue(TT.formatLargeCurrency((int)distance*10) + "m")));
                        }
                        else
                        {

                            // Only horizontal distance counts toward the mid point, because y is
                            // scaled to zero. 12.34 units is passed on as 123.4.
                            Vector3 vec1 = AirportManager.currentMidPoint.transform.position - self.transform.position;
                            vec1.Scale(new Vector3(1, 0, 1));

                            float distance = vec1.magnitude;

                            MooHud.setText("Distance: " + TT.blue(TT.formatDistance(distance * 10)) + "m");
                        }
                    }
                }
			}
			
			
			// Order matters: doCombined sets onGround, altitude and engine values for the next
			// three steps, and cancel flags are cleared before any of them.
			if(!crash) {

                cancelPlaneForces = false;
                cancelHeliForces = false;

				dampenPlane();
				doCombined();
				doAirplane();
				doHelicopter();
				doAnimations();

                // Fires only on the step where the count first reaches the target, because it is
                // compared with last step's count, and only for level ids above 0.
                if (passengersCollected == passengersToCollect && passengersCollected != lastPassengersCollected && passengersCollected != 0 && LevelManager.currentLevelID>0) {

                    Instructor.flash("Everyone rescued, fly them to safety!", false);
                }
			}
			
			
            // Updated even while crashed, so a count that changes during a crash will not flash
            // later.
            lastPassengersCollected = passengersCollected;

		}

		// Counts every fixed step, paused or not, and feeds the sky start, no-fly, low-altitude
		// and getFixedFrameCount checks.
		fixedFrameCount++;
		
	}

    /// <summary>
    /// Damps the body on every step by multiplying. In the air velocity keeps 95% per step, after
    /// two grounded steps in a row it keeps 94%, spin keeps 80% either way, and a crash keeps only
    /// 10%.
    /// </summary>
    void dampenPlane()
    {
        if (crash)
        {
            body.angularVelocity *= 0.1f;
            body.velocity *= 0.1f;
        }
        else
        {
            if (onGround && lastOnGround)
            {
                body.angularVelocity *= 0.8f;
                body.velocity *= 0.94f;
            }
            else
            {
                body.angularVelocity *= 0.8f;
                body.velocity *= 0.95f;
            }
        }
    }

	/// <summary>
	/// Average of the helicopter and aeroplane engine values, used to spin the propellers.
	/// </summary>
	public float enginePercentCombined; 
	public float enginePercentAeroplane;
	public float enginePercentHelicopter;

	public float engineTargAeroplane;
	public float engineTargHelicopter;

	float pitchTarg=0;
	float pitchPercent=0;

	/// <summary>
	/// Stiffness values for wheel friction, eased in doCombined and copied to all four
	/// WheelColliders.
	/// </summary>
	float sidewaysCurveTarg;
	float sidewaysCurveActual;
	public float forwardsCurveTarg;
	public float forwardsCurveActual;

	/// <summary>
	/// Eased toward the current fake lift at a quarter of fixedDeltaTime per step.
	/// </summary>
	float antiGravActual;

	/// <summary>
	/// Local downward speed written by doAirplane and then doHelicopter. doCombined copies it to
	/// lastFallingSpeed at its end, so the landing check uses the value from the previous step.
	/// </summary>
	float fallingSpeed;
    float lastFallingSpeed;
	
	/// <summary>
	/// Turns input into eased control-surface angles, folds the wings by altitude and plays the
	/// gear sounds. It also runs the low-altitude warning, the rope and the tracers.
	/// </summary>
	void doAnimations() {

		aileronLtarg=0;
		aileronRtarg=0;
		rudderTarg=0;
		elevatorsTarg=0;
		
		float maxAileronRoll = 40;
		float maxRudderRoll = 20;

        // A turn sets the ailerons to ±20 in opposite directions and the rudder to 20 × 0.4444,
        // about 8.9.
        if (ControlHandler.leftDown || ControlHandler.rightDown)
        {
            float mul = ControlHandler.leftDown ? 1 : -1;



            aileronLtarg = maxRudderRoll * mul;
            aileronRtarg = maxRudderRoll * -mul;
            rudderTarg = maxRudderRoll * 0.4444f * mul;

        }

        // Pitch input replaces the turn settings. Turning and pitching together gives 40 on one
        // wing and 20 on the other, and pitch alone gives 40 on both; the elevators get ±20.
        if (ControlHandler.upDown || ControlHandler.downDown)
        {
            float mul = ControlHandler.upDown ? 1 : -1;

            if (ControlHandler.leftDown)
            {
                aileronLtarg = maxAileronRoll * -mul;
                aileronRtarg = maxRudderRoll * -mul;
            }
            else if (ControlHandler.rightDown)
            {
                aileronLtarg = maxRudderRoll * -mul;
                aileronRtarg = maxAileronRoll * -mul;
            }
            else
            {
                aileronLtarg = maxAileronRoll * -mul;
                aileronRtarg = maxAileronRoll * -mul;
            }

            elevatorsTarg = maxRudderRoll * -mul;
        }


		aileronLactual+=(aileronLtarg-aileronLactual)/10;
		aileronRactual+=(aileronRtarg-aileronRactual)/10;
        rudderActual += (rudderTarg - rudderActual) / 10;
        elevatorsActual += (elevatorsTarg - elevatorsActual) / 10;
	
			if(wingFlaps_Left!=null && wingFlaps_Right!=null) {
		// Each wing flap gets a share of the aileron angle: index 0 gets 0.7, index 1 gets 0.35
		// and index 2 gets 0.175. The right array is read using the left array's length.
		for(int i=0;i<wingFlaps_Left.Length;i++) {
                float toRun = 0.7f;

                if (i == 1)
                {
                    toRun *= 0.5f;
                }
                if (i == 2)
                {
                    toRun *= 0.25f;

                }

				wingFlaps_Left[i].transform.localEulerAngles = new Vector3(aileronLactual*toRun, wingFlaps_Left[i].transform.localEulerAngles.y, wingFlaps_Left[i].transform.localEulerAngles.z);
				wingFlaps_Right[i].transform.localEulerAngles = new Vector3(aileronRactual*toRun, wingFlaps_Right[i].transform.localEulerAngles.y, wingFlaps_Right[i].transform.localEulerAngles.z);
		}
                }

				if(rudder) {
					rudder.transform.localEulerAngles = new Vector3(0, rudderActual, 0);
				}
				if(rudder2) {
					rudder2.transform.localEulerAngles = new Vector3(0, rudderActual, 0);
				}

                if (wheel_front_left)
                {
                    // The front wheels steer by a quarter of the rudder angle, the other way
                    // round.
                    wheel_front_left.transform.localEulerAngles = new Vector3(0, rudderActual * -0.25f, 0);
                }
                if (wheel_front_right)
                {
                    wheel_front_right.transform.localEulerAngles = new Vector3(0, rudderActual * -0.25f, 0);
                }

				if(elevators) {
					elevators.transform.localEulerAngles = new Vector3(elevatorsActual, elevators.transform.localEulerAngles.y, elevators.transform.localEulerAngles.z);
				}
                if (elevators2)
                {
                    elevators2.transform.localEulerAngles = new Vector3(elevatorsActual, elevators2.transform.localEulerAngles.y, elevators2.transform.localEulerAngles.z);
                }

        float propPerc = enginePercentHelicopter;

        if (ControlHandler.osplane_enabled)
        {
            propPerc = enginePercentAeroplane;
        }

        
        // Propeller spin follows the size of the combined engine value. At 0.5 each propeller
        // turns 50 degrees per step plus a tiny random jitter.
        propPerc = Mathf.Abs(enginePercentCombined);

        if (propellor1)
        {
            propellor1.transform.localEulerAngles += new Vector3(0, ((propPerc * 100) + (Random.value * 0.01f)), 0);
        }
        if (propellor2)
        {
            propellor2.transform.localEulerAngles += new Vector3(0, ((propPerc * 100) + (Random.value * 0.01f)), 0);
        }
        if (propellor3)
        {
            propellor3.transform.localEulerAngles += new Vector3(0, ((propPerc * 100) + (Random.value * 0.01f)), 0);
        }
        if (propellor4)
        {
            propellor4.transform.localEulerAngles += new Vector3(0, ((propPerc * 100) + (Random.value * 0.01f)), 0);
        }

        if (engineBit)
        {
            // Tilts from 0 to 90 degrees as the blend moves from helicopter to aeroplane.
            engineBit.transform.localEulerAngles = new Vector3(ControlHandler.osPlaneAmount * 90, 0, 0);
        }

        fold_actual += (fold_targ - fold_actual) / 15; 
        flap_actual += (flap_targ - flap_actual) / 20;

            //hide wings

        if (altitude > 1.47f)
        {
            // Above altitude 1.47 the wings fold in and the flaps close. Below it they open again.
            fold_targ = 90;
            flap_targ = 0;
            foldingIn = true;
            foldingOut = false;
        }
        else
        {
            fold_targ = 0;
            flap_targ = 90;
            foldingOut = true;
            foldingIn = false;
        }

        
        // Each of these arrays is read on every step, so all six must be assigned.
        foreach (GameObject obj in flap_left)
        {
            obj.transform.localEulerAngles = new Vector3(0,0,-flap_actual);
        }
        foreach (GameObject obj in flap_right)
        {
            obj.transform.localEulerAngles = new Vector3(0, 0, flap_actual);
        }
        foreach (GameObject obj in flap_mid)
        {
            obj.transform.localEulerAngles = new Vector3(flap_actual*2, 0, 0);
        }


        foreach (GameObject obj in fold_left)
        {
            obj.transform.localEulerAngles = new Vector3(0, 0, fold_actual);
        }
        foreach (GameObject obj in fold_right)
        {
            obj.transform.localEulerAngles = new Vector3(0, 0, -fold_actual);
        }

        foreach (GameObject obj in fold_mid)
        {
            obj.transform.localEulerAngles = new Vector3(fold_actual, 0, 0);
        }

        // Sounds play only on the step a fold state changes. lastFoldingOut starts true, so a
        // start on the ground plays no gear-down sound.
        if (foldingIn && !lastFoldingIn)
        {
            SoundHandler.playClip(SoundHandler.self.clip_gear_up, true, 0.15f);
        }

        if (foldingOut && !lastFoldingOut)
        {
            SoundHandler.playClip(SoundHandler.self.clip_gear_down, true, 0.15f);


        }



        lastFoldingIn = foldingIn;
        lastFoldingOut = foldingOut;

        if (!hasFinished && !hasCrashed)
        {
           
            // The warning counts down from 51, showing the toast and stall sound at 50, 30 and 10
            // and clearing them at 40, 20 and 0. It then rests at -1 and can be armed again.
            if (low_alt_timer > -1)
            {
                low_alt_timer--;
                if (low_alt_timer == 50 || low_alt_timer == 30 || low_alt_timer == 10)
                {
                    Persistent.Toast("Low Altitude!");

                    SoundHandler.playClip(SoundHandler.self.clip_stall, true );
                }
                if (low_alt_timer == 40 || low_alt_timer == 20 || low_alt_timer == 0)
                {
                    Persistent.Toast(" ");
                    SoundHandler.playClip(SoundHandler.self.clip_stall, false);
                }
            }
            else
            {
                if (altitude > 2.5)
                {
                    has_been_high = true;
                }

                // Arms the warning once the craft has been above 2.5, drops below 2 this step
                // after being at or above 2 last step, is airborne, and more than 200 fixed steps
                // have run.
                if (has_been_high && altitude < 2.0f && last_altitude >= 2 && !onGround && fixedFrameCount>200)
                {
                    low_alt_timer = 51;
                }
            }
        }
        last_altitude = altitude;

        
		if(!finished && !hasCrashed ) {

            Vector3 vec1 = AirportManager.currentMidPoint.transform.position - transform.position;
            vec1.Scale(new Vector3(1, 0, 1));

            float distance = vec1.magnitude;
          

             // Starts true and is cleared by any failing condition, so it stays true only when all
             // of them pass.
             pickupState = true;

            if (hangersOn == 0)
            {
                pickupState = false;
            }
            if (passengersCollected == passengersToCollect)
            {
                pickupState = false;
            }
            if (onGround)
            {
                pickupState = false;
            }
            if (altitude > 2.0f)

            {
                pickupState = false;
            }
            if (ControlHandler.osplane_enabled)
            {
                pickupState = false;
            }
            if (body.velocity.magnitude > 1.5f)
            {
                pickupState = false;
            }

            // The rope and marker are shown or hidden only on a change. When hidden they return to
            // their local origin.
            if (pickupState != lastPickupState || hangersOn != lastHangersOn)
            {
                rope.gameObject.SetActive(pickupState);
                ropeMarker.gameObject.SetActive(pickupState);
                
                if (!pickupState)
                {
                    rope.gameObject.transform.localPosition = Vector3.zero;
                    ropeMarker.gameObject.transform.localPosition = Vector3.zero;
                }
            }

            if (pickupState)
            {

                int layerMask = 1 << 12 | 1 << 10 | 1 << 4; //layer 12,10 and 4
                RaycastHit hitVert;
                // Casts down up to 12 units. The marker sits on the hit point, or returns to the
                // rope when nothing is hit, and world rotation is reset so both hang level.
                if (Physics.Raycast(rope.transform.position, Vector3.up * -1, out hitVert, 12f, layerMask)) //return true if we hit the ground
                {
                    ropeMarker.transform.position = hitVert.point;
          
                }else
                {
                    ropeMarker.transform.localPosition = Vector3.zero;
                }

                rope.transform.eulerAngles = Vector3.zero;
                ropeMarker.transform.eulerAngles = Vector3.zero;

            }

            lastPickupState = pickupState;

            // Tracers show only just above the ground (below 1.7444), when airborne and with plane
            // mode off.
            bool tracerState = altitude < 1.7444f && !onGround && !ControlHandler.osplane_enabled;

            for (int i = 0; i < tracers.Length; i++)
            {

                if (tracerState != lastTracerState)
                {
                    tracers[i].SetActive(tracerState);
                    tracerMarkers[i].SetActive(tracerState);

                    if (!tracerState)
                    {
                        tracerMarkers[i].transform.localPosition = Vector3.zero;
                    }
                }


                if (tracerState)
                {

                    int layerMask = 1 << 12 | 1 << 10 | 1 << 4; //layer 12,10 and 4
                    RaycastHit hitVert;
                    if (Physics.Raycast(tracers[i].transform.position, Vector3.up * -1, out hitVert, 8f, layerMask)) //return true if we hit the ground
                    {
                        tracerMarkers[i].transform.position = hitVert.point;

                    }
                    else
                    {
                        tracerMarkers[i].transform.localPosition = Vector3.zero;
                    }

                    tracers[i].transform.eulerAngles = Vector3.zero;

                    // Pulses the scale by ±0.1 around the first marker's original scale, using sin
                    // of game time.
                    tracerMarkers[i].transform.localScale = Vector3.one * (tracerMarkerInitialScale + Mathf.Sin(Time.time) * 0.1f);
                    tracerMarkers[i].transform.eulerAngles = Vector3.zero;

                }

            }

            if (tracerState)
            {
                // Scrolls the shared tracer material sideways by sin of game time, which moves
                // every tracer at once.
                tracerMat.mainTextureOffset =new Vector2( Mathf.Sin(Time.time), 0);
                    
            }


            lastTracerState = tracerState;

           
            
        }

	}

	/// <summary>
	/// Sets the engine target and eases the engine value, pushes with the wind, and sets wheel
	/// friction and brakes. It also measures altitude, ground and water contact, checks for a hard
	/// landing and moves the camera.
	/// </summary>
	void doCombined() {

		if(!hasFinished) {

			// On the ground the target is 0.8 for throttle or -0.4 for brake, with brake winning,
			// times the throttle amount. At amount 0.5 the throttle gives 0.4.
			if(onGround) {
				engineTargAeroplane = 0;
				
				if(ControlHandler.throttleDown) {	
					engineTargAeroplane = 0.8f;
				}
				if(ControlHandler.brakeDown) {
					engineTargAeroplane = -0.4f;
				}

				engineTargAeroplane *= ControlHandler.throttleAmount;

					
			}

			else {
                // In the air the target is 0.14 + 0.86 × throttle amount, so 0.14 at idle and 1.0
                // at full. Brake halves it.
                float mul = 0.86f * ControlHandler.throttleAmount;

                engineTargAeroplane = 0.14f + mul;
				if(ControlHandler.brakeDown) {
					engineTargAeroplane*=0.5f;
				}

			}
		}
		else {
			
			// After finishing, the aeroplane engine runs full in the air and stops on the ground,
			// and the helicopter target drops to 0.
			if(!onGround) {
				engineTargAeroplane = 1f;
			}
			else {
				engineTargAeroplane=0;
			}
            
			
			engineTargHelicopter = 0;
			
		}

		
		// The wind pushes along the wind point's forward axis, scaled by its x scale and by the
		// helicopter share, only while airborne and unfinished.
		if(!hasFinished && !onGround && AirportManager.currentWindPoint!=null) {
            if(!cancelHeliForces && !cancelPlaneForces) 
                body.AddForce(AirportManager.currentWindPoint.transform.forward * AirportManager.currentWindPoint.transform.localScale.x * Time.deltaTime * helicopterPercent *128.4824f*1f );
		}
		
		// Grounded with plane mode off, full friction holds the wheels while no direction is
		// pressed. Forward friction drops to 0 while up or down is held, and sideways friction
		// while left or right is held.
		if(onGround) {
			
			if(!ControlHandler.osplane_enabled) {
				sidewaysCurveTarg = 1;
				forwardsCurveTarg = 1;
			if(ControlHandler.upDown || ControlHandler.downDown) {
					forwardsCurveTarg = 0;				
			}
				if(ControlHandler.leftDown || ControlHandler.rightDown) {
					sidewaysCurveTarg = 0;
				}
			}

			else {

				// In plane mode on the ground, sideways friction aims for 0.8 and forward grip
				// returns only when the throttle is below 0.1.
				sidewaysCurveTarg = 0.8f;
			    forwardsCurveTarg = 0;
				
			    if(ControlHandler.throttleAmount < 0.1f) {
					forwardsCurveTarg = 1;
				}
			}
		}
		else {
			// Airborne, all friction drops to zero at once instead of easing.
			sidewaysCurveActual = 0;
			sidewaysCurveTarg = 0;
			forwardsCurveActual = 0;
			forwardsCurveTarg = 0;
		}

		// Forward friction eases at a rate of 1 per second. Sideways friction falls four times
		// faster than it rises.
		forwardsCurveActual  += (forwardsCurveTarg-forwardsCurveActual)*Time.deltaTime * 1;
        
		if(sidewaysCurveTarg<sidewaysCurveActual)  {
			sidewaysCurveActual  += (sidewaysCurveTarg-sidewaysCurveActual)*Time.deltaTime * 4f;
		}
		else  {
			sidewaysCurveActual  += (sidewaysCurveTarg-sidewaysCurveActual)*Time.deltaTime * 1f;
		}
		
        // WheelFrictionCurve is a struct, so the copy is changed and written back to each wheel.
        WheelFrictionCurve actualFor = wheel_front_left.forwardFriction;
		actualFor.stiffness = forwardsCurveActual;
        wheel_front_left.forwardFriction = actualFor;  

		wheel_front_right.forwardFriction = actualFor;
		wheel_rear_left.forwardFriction = actualFor;
		wheel_rear_right.forwardFriction = actualFor;
		
		WheelFrictionCurve actualSide = wheel_front_left.sidewaysFriction;
		actualSide.stiffness = sidewaysCurveActual;
		wheel_front_left.sidewaysFriction = actualSide;
		wheel_front_right.sidewaysFriction = actualSide;
		wheel_rear_left.sidewaysFriction = actualSide;
		wheel_rear_right.sidewaysFriction = actualSide;

		// The brake follows forward friction, so full grip means 1000 brake torque on every wheel.
		wheel_front_left.brakeTorque = forwardsCurveActual*1000;
		wheel_front_right.brakeTorque = forwardsCurveActual*1000;
		wheel_rear_left.brakeTorque = forwardsCurveActual*1000;
		wheel_rear_right.brakeTorque = forwardsCurveActual*1000;

		// Easing rate depends on the case: reversing from a positive value closes 1/120 of the gap
		// per step, and other non-zero targets close 1/400, or 1/200 on the ground below 0.2. With
		// a zero target, values above 0.55 fall by 1/100, values above 0.1 by 1/50 and the rest by
		// 1/10.
		if(engineTargAeroplane<0 && enginePercentAeroplane>0) {

		enginePercentAeroplane+= (engineTargAeroplane - enginePercentAeroplane)/120f;
		}
		else if(engineTargAeroplane!=0) {
			if(onGround) {
				if(enginePercentAeroplane>0.2) {
					enginePercentAeroplane+= (engineTargAeroplane - enginePercentAeroplane)/400f;
				}
				else {
					enginePercentAeroplane+= (engineTargAeroplane - enginePercentAeroplane)/200f;
				}
			}
			else {
				enginePercentAeroplane+= (engineTargAeroplane -enginePercentAeroplane)/400f;
			}
		}
	    else if(enginePercentAeroplane>0.55f) {
			if(engineTargAeroplane<enginePercentAeroplane) {
				enginePercentAeroplane+= (engineTargAeroplane - enginePercentAeroplane)/100f;
			}
			else {
				enginePercentAeroplane+= (engineTargAeroplane - enginePercentAeroplane)/400f;
			}
		}
		else if(enginePercentAeroplane>0.1f) {
			enginePercentAeroplane+= (engineTargAeroplane - enginePercentAeroplane)/50f;
		}
		else {
			enginePercentAeroplane+= (engineTargAeroplane - enginePercentAeroplane)/10f;
		}
		
		// Closes 1/10 of the gap per step toward the target that doHelicopter set on the step
		// before.
		enginePercentHelicopter+= (engineTargHelicopter - enginePercentHelicopter)/10f;
		
		enginePercentCombined = (enginePercentHelicopter+enginePercentAeroplane)*0.5f;
		
		// Altitude is the average of two downward ray distances from the rear wheels, up to 140
		// each, minus 0.05 and floored at 0. A missed ray adds 0, so hits at 1.0 and 1.2 give
		// 1.05.
		altitude = 0;
		
		int layerMask = 1 << 12 | 1 << 10 | 1 << 4; //layer 12,10 and 4

        onGround = false;
        overWater = false;
        onWater = false;

        Vector3 tempAlt = wheel_rear_right.transform.position;

        
        if (Physics.Raycast(tempAlt, Vector3.up * -1, out hit,140, layerMask)) //return true if we hit the ground
        {
            if(hit.collider!=null && hit.collider.tag=="Water") {
            	overWater = true;	
			}

            altitude += hit.distance;

        }


        tempAlt = wheel_rear_left.transform.position;

        if (Physics.Raycast(tempAlt, Vector3.up * -1, out hit, 140, layerMask)) //return true if we hit the ground
        {
             if(hit.collider!=null && hit.collider.tag=="Water") {
            	overWater = true;	
			}
             altitude += hit.distance;
        }

        altitude *= 0.5f;
        altitude-=.05f;

		if(altitude<0) {
			altitude=0;
		}

      
		// Below 0.24842 the craft counts as grounded and its altitude is set to exactly 0.
		if(altitude<0.24842f) {
			onGround=true;
		}
		
		if(onGround) {
			altitude=0;
		}
		
		if(!onGround) {
			ControlHandler.setForward(true);
		}
		
		
		// When low and no water was seen yet, the water probe is repeated from both rear wheels
		// with a reach of 130 plus the wheel collider's half height.
		if(!overWater && altitude < 2) {
			
            layerMask = 1 << 12 | 1 << 10 | 1 << 4;

            


            if (Physics.Raycast(wheel_rear_left.transform.position, Vector3.up * -1, out hit, wheel_rear_left.collider.bounds.extents.y + 130, layerMask)) //return true if we hit the ground
            {
                if (hit.collider != null && hit.collider.tag == "Water")
                {
                    overWater = true;
                }
            }


            if (Physics.Raycast(wheel_rear_right.transform.position, Vector3.up * -1, out hit, wheel_rear_right.collider.bounds.extents.y + 130, layerMask)) //return true if we hit the ground
            {
                if (hit.collider != null && hit.collider.tag == "Water")
                {
                    overWater = true;
                }
            }


		}

		// The craft counts as on the water only when it is grounded over water with the engine
		// above 0.025.
		if(overWater && onGround) {
			
			if(enginePercentAeroplane>0.025f) {
				onWater=true;
			}
		}
		
		if(onWater) {
            waterTrail1.gameObject.SetActive(true);
            waterTrail2.gameObject.SetActive(true);
            waterTrailMiddle.gameObject.SetActive(true);
		}
		else {
            waterTrail1.gameObject.SetActive(false);
            waterTrail2.gameObject.SetActive(false);
            waterTrailMiddle.gameObject.SetActive(false);
		}
		
		
		// On the step it touches ground or water, a falling speed above maxFallingSpeed crashes
		// the level. A gentle touchdown on land plays the touch sound, except for the first one.
		if((onGround && !lastOnGround )|| (onWater && !lastOnWater)) {
			
            if (lastFallingSpeed > maxFallingSpeed)
            {
                LevelManager.LevelCrash();				
			}
			else if(!onWater) {
                if (ignoreLandingSoundOnce)
                {
                    ignoreLandingSoundOnce = false;
                }
                else
                {
                    SoundHandler.playClip(SoundHandler.self.clip_touch, true);
                }
			}
		}


        // The camera is taken over unless the instructor is flashing an indefinite message.
        if (!Instructor.isFlashing || !Instructor.indefinite) {
		CameraFollow2D.self.camPosTarget = camTargPosUP;
        CameraFollow2D.self.camLookTarget = body.transform;
        }


		 // Counts consecutive airborne fixed steps and resets on contact.
		 if(!onGround) {
			timeOffGround++;
		}
		else {
			timeOffGround=0;
		}
		
		// These previous-step values feed the next step's edge checks for landing, damping and
		// hard landing.
		lastOnGround = onGround;
        lastFallingSpeed = fallingSpeed;

	}

    bool lastOnGround = false;
    bool lastOnWater = false;

    public bool onGround=false;
    public bool onWater=false;

    int timeOffGround=0;


    bool overWater=false;
    bool has_been_high = false;

    int lastPassengersCollected = 0;

    bool lastTracerState = false;
    bool lastPickupState = false;

    int lastHangersOn = 0;

    bool nearCollectionZone=false;

    bool has_had_hangers = false;

    float last_altitude = 0;

    bool foldingOut = false;
    bool foldingIn = false;
    bool lastFoldingIn = false;
    bool lastFoldingOut = true;

	/// <summary>
	/// Applies aeroplane thrust, roll and yaw, pitch, auto-levelling and speed-based lift, each
	/// scaled by the aeroplane share.
	/// </summary>
	void doAirplane() {
        
		// Control power is the engine value squared, capped at 0.45. An engine value of 0.5 gives
		// 0.25, and anything above about 0.67 gives the cap.
		float power = Mathf.Clamp(enginePercentAeroplane*enginePercentAeroplane,0,0.45f);
		
        Vector3 forwardAxis = body.transform.forward;
		// Thrust points along the body's forward axis. At engine 1 and full blend it is
		// forwardForce × fixedDeltaTime per step.
		Vector3 thrust = forwardAxis*Time.fixedDeltaTime*forwardForce*enginePercentAeroplane*airplanePercent;

        if (LevelManager.currentLevelID == 20)
        {
            thrust *= 0.8f;
        }
		
        if(!cancelPlaneForces)
            body.AddForce(thrust);
		
		//roll
        float targLeft = 0.35f * power * 1.5f * 1f * sluggishnessOverride * airplanePercent;
        // At the 0.45 cap with full blend and sluggishness 1 these come to about 0.236 for yaw,
        // 0.056 for roll and 0.034 for pitch.
        float targSide = 0.25f * power * 0.5f * 1f * sluggishnessOverride * airplanePercent;
        float targForward = 0.15f * power * 0.5f * 1.0f * sluggishnessOverride * airplanePercent;

		if(ControlHandler.leftDown || ControlHandler.rightDown) {
			
			
			float mul = ControlHandler.leftDown ? 1 : -1;
			
			if(!onGround) {
                    // The roll target is 12 degrees times the stick amount, four times that in
                    // frustration mode. The push is a tenth of the gap, so a target of 12 with a
                    // current roll of 2 gives 1.0.
                    float maxRoll = 12 * mul
                   * Mathf.Abs(ControlHandler.horzAmount);

                if (Persistent.frustration)
                {
                    maxRoll *= 4;
                }

				float realRoll = (getRollDegrees());
				float targMul = (maxRoll-realRoll)/10;
		
                if(!cancelPlaneForces)
                    body.angularVelocity += Quaternion.identity * (forwardAxis * targSide * targMul);
                if(!cancelPlaneForces)
                    body.angularVelocity += Quaternion.identity * ((body.transform.right* (-targForward*0.1f) * ControlHandler.horzAmount * mul));

                //yaw
                if(!cancelPlaneForces)
                    body.angularVelocity += Quaternion.identity * ((Vector3.up * (targLeft*0.3f) * ControlHandler.horzAmount * -mul));
			}
			else {
				// On the ground turning becomes a yaw rate capped by 0.2 of engine size. It is
				// reversed when the engine runs backwards.
				float mulForNegatives = 1;
				if(enginePercentAeroplane<0) {
					mulForNegatives=-1;
				}

                if(!cancelPlaneForces)
                    body.angularVelocity += Quaternion.identity * ((mulForNegatives*Vector3.up * 0.3f * -mul * Mathf.Clamp(Mathf.Abs(enginePercentAeroplane),0,0.2f) * airplanePercent));

			}
		}


		if(ControlHandler.upDown || ControlHandler.downDown ) {
			float mul = ControlHandler.upDown ? 1 : -1;

            // Pitch aims for 25 degrees times the stick amount, doubled in frustration mode.
            float maxRoll = 25 * mul
               * Mathf.Abs(ControlHandler.vertAmount);

            if (Persistent.frustration)
            {
                maxRoll *= 2;
            }
            float realRoll = (getPitchDegrees());
			float targMul = (maxRoll-realRoll)/10;
            // On the ground only the down input turns the nose. Up input pitches only once
            // airborne.
            if (!onGround || !ControlHandler.upDown)
            {
                if (!cancelPlaneForces)
                    body.angularVelocity += Quaternion.identity * (body.transform.right * targForward * targMul);
            }
		}

		float zRoll =getRollDegrees();
		float xRoll = getPitchDegrees();

        //auto levelling
		if(!ControlHandler.leftDown && !ControlHandler.rightDown && !ControlHandler.upDown && !ControlHandler.downDown) {
			
			// With no input the craft levels itself. A tilt between 0.2 and 36 degrees is
			// corrected at a fixed 0.1, and larger tilts in proportion: 10 degrees gives 0.1 and
			// 90 degrees gives 0.5.
			if(zRoll<-0.2f || zRoll>0.2f) {
                float tempMulZ = zRoll / 180;
                if (tempMulZ > -0.2f && tempMulZ < 0)
                {
                    tempMulZ = -0.1f;
                }
                if (tempMulZ < 0.2f && tempMulZ > 0)
                {
                    tempMulZ = 0.1f;
                }
                if (!cancelPlaneForces)
                    body.angularVelocity += Quaternion.identity * (forwardAxis * 1f * -tempMulZ)* airplanePercent;
			}
			if(xRoll<-0.2f || xRoll>0.2f) {
                float tempMulX = xRoll / 180;
                if (tempMulX > -0.2f && tempMulX < 0)
                {
                    tempMulX = -0.1f;
                }
                if (tempMulX < 0.2f && tempMulX > 0)
                {
                    tempMulX = 0.1f;
                }

                if (!cancelPlaneForces)
                    body.angularVelocity += Quaternion.identity * ((body.transform.right * 0.1f * -tempMulX)* airplanePercent);
			}
		}
		
        // Speeds are measured along the body's own axes, so forwardSpeed is speed along the nose
        // and fallingSpeed is speed down its local up axis.
        Vector3 tempLocalVel = body.transform.InverseTransformDirection(body.velocity);
        forwardSpeed = tempLocalVel.z;
        fallingSpeed = -tempLocalVel.y;


        float buffedSpeed = forwardSpeed;
        if (buffedSpeed > maxSpeed)
        {
            buffedSpeed = maxSpeed;
        }



        float speedPercent = buffedSpeed/maxSpeed;


        // Fake lift is speedPercent × 9.8 × engine × 6.4, capped at 9.8. At half of maxSpeed with
        // engine 0.4 it would be 12.544, which is capped to 9.8. A negative forward speed gives
        // negative lift.
        float fake_grav_factor = (speedPercent * 9.8f * enginePercentAeroplane) * 6.4f;
        if (fake_grav_factor > 9.8f)
        {
            fake_grav_factor = 9.8f;
        }

        fake_grav_factor *= airplanePercent;


        antiGravActual+= (fake_grav_factor-antiGravActual)*(Time.fixedDeltaTime * 0.25f);


        // Lift is an acceleration, so it does not depend on mass. It is skipped only when finished
        // and grounded.
        if (!hasFinished || !onGround) {
            if (!cancelPlaneForces)
                body.AddForce(Vector3.up *
                    fake_grav_factor
                        , ForceMode.Acceleration);
        }
	}
	
	/// <summary>
	/// -1 means no low-altitude warning is running. See doAnimations for the countdown.
	/// </summary>
	int low_alt_timer = -1;

	/// <summary>
	/// Helicopter lift comes from a throttle table. Rotation rates use the same aeroplane-engine
	/// power value as doAirplane, and each step also sets engineTargHelicopter for doCombined.
	/// </summary>
	void doHelicopter() {
		
		float power = Mathf.Clamp(enginePercentAeroplane*enginePercentAeroplane,0,0.45f);
		
        float pushForce=0;
		
        float topLine = 394.0f;

		// Below 0.1 throttle there is no lift and the rotor target is 0. From 0.1 to 0.4 the lift
		// steps up by band (0.25 gives 0.86 × 394, which is 338.84); from 0.4 to 0.55 it is 394;
		// above that it rises linearly to 422.84 at full.
		if(ControlHandler.throttleAmount<0.1f) {
			pushForce = 0;
			engineTargHelicopter=0;
		}
		else if(ControlHandler.throttleAmount<0.4f) {
				if(ControlHandler.throttleAmount<0.15f) {
			    pushForce = topLine*0.74f;
				}
				else if(ControlHandler.throttleAmount<0.2f) {
				pushForce = topLine*0.78f;
				}
				else if(ControlHandler.throttleAmount<0.22f) {
				pushForce = topLine*0.82f;
				}
				else if(ControlHandler.throttleAmount<0.3f) {
				pushForce = topLine*0.86f;
				}
				else if(ControlHandler.throttleAmount<0.34f) {
				pushForce = topLine*0.89f;
				}
				else if(ControlHandler.throttleAmount<0.4f) {
			    pushForce = topLine*0.95f;
				}
				else if(ControlHandler.throttleAmount<0.44f) {
				pushForce = topLine*0.96f;
				}
				else if(ControlHandler.throttleAmount<0.5f) {
				pushForce = topLine*0.97f;
				}
				else if(ControlHandler.throttleAmount<0.54f) {
				pushForce = topLine*0.99f;
				}
				engineTargHelicopter=1f;
		}
		else if(ControlHandler.throttleAmount<0.55f) {
				pushForce = topLine ;
				engineTargHelicopter=1f;
		}
		else {
			float factor = (ControlHandler.throttleAmount-0.55f)/(0.45f);
			pushForce =topLine  +28.84f*factor;
			engineTargHelicopter=1f;
		}

      
		Vector3 up = body.transform.up;
        // Lift follows the body's up axis, so a tilted craft is also pushed sideways.
        if (!cancelHeliForces)
            body.AddForce(up * Time.fixedDeltaTime* pushForce * enginePercentHelicopter * helicopterPercent);
		 
        float targLeft = 0.35f * power * 1.5f * 1f * sluggishnessOverride * helicopterPercent;
        float targSide = 0.25f * power * 0.5f * 1f * sluggishnessOverride * helicopterPercent;
        float targForward = 0.15f * power * 0.5f * 1.0f * sluggishnessOverride * helicopterPercent;

		Vector3 vec;


        // Forward and backward hover force scales with the vertical stick amount. Its sign comes
        // from whether up is the pressed direction.
        float mul = ControlHandler.upDown ? 1 : -1;
        vec = body.transform.forward * Time.fixedDeltaTime * hoverForce * enginePercentHelicopter * helicopterPercent * ControlHandler.vertAmount * mul;
        if (!cancelHeliForces)
            body.AddForce(vec);


        // Sideways hover force works the same way from the horizontal stick, pointing right when
        // left is not pressed.
        mul = ControlHandler.leftDown ? 1 : -1;
        vec = body.transform.right * Time.fixedDeltaTime * hoverForce * enginePercentHelicopter * helicopterPercent * ControlHandler.horzAmount * -mul;
        if (!cancelHeliForces)
            body.AddForce(vec);

        if (ControlHandler.leftDown || ControlHandler.rightDown)
        {


            float mully = ControlHandler.leftDown ? 1 : -1;

            if (!onGround)
            {
                // The helicopter roll target is smaller, 4 degrees times the stick amount, and
                // four times that in frustration mode.
                float maxRoll = 4 * mully
                   * Mathf.Abs(ControlHandler.horzAmount);

                if (Persistent.frustration)
                {
                    maxRoll *= 4;
                }


                float realRoll = (getRollDegrees());
                float targMul = (maxRoll - realRoll) / 10;



                if(!cancelHeliForces)
                    body.angularVelocity += Quaternion.identity * (body.transform.forward * targSide * targMul);


                if(!cancelHeliForces)
                    body.angularVelocity += Quaternion.identity * ((body.transform.right * (-targForward * 0.1f) * ControlHandler.horzAmount * mully));

                if(!cancelHeliForces)
                    body.angularVelocity += Quaternion.identity * ((Vector3.up * (targLeft * 0.3f) * ControlHandler.horzAmount * -mully));



                // Holding up or down while turning adds extra yaw, with the sign flipped for down.
                if (ControlHandler.upDown || ControlHandler.downDown)
                {
                    if (ControlHandler.downDown)
                    {
                        mully *= -1;
                    }

                    if(!cancelHeliForces)
                        body.angularVelocity += Quaternion.identity * ((Vector3.up * (targLeft * 0.5f * ControlHandler.vertAmount) * ControlHandler.horzAmount * -mully));

                }

            }
            else
            {

                float mulForNegatives = 1;
                if (enginePercentHelicopter < 0)
                {
                    mulForNegatives = -1;
                }

                // On the ground turning yaws at a rate capped by 0.2 of the helicopter engine
                // size, reversed when that value is negative.
                if(!cancelHeliForces)
                    body.angularVelocity += Quaternion.identity * ((mulForNegatives * Vector3.up * 0.3f * -mully * Mathf.Clamp(Mathf.Abs(enginePercentHelicopter), 0, 0.2f) * airplanePercent));

            }
        }

        if ( ControlHandler.upDown || ControlHandler.downDown)
        {
            float mully = ControlHandler.upDown ? 1 : -1;

            // The pitch target is 8 degrees times the stick amount, doubled in frustration mode.
            // On the ground only down input applies it.
            float maxRoll = 8 * mully
               * Mathf.Abs(ControlHandler.vertAmount);

            if (Persistent.frustration)
            {
                maxRoll *= 2;
            }

            float realRoll = (getPitchDegrees());
            float targMul = (maxRoll - realRoll) / 10f;

            if (!onGround || !ControlHandler.upDown)
            {
                if(!cancelHeliForces)
                    body.angularVelocity += Quaternion.identity * (body.transform.right * targForward * targMul);
            }
        }

        float zRoll = getRollDegrees();
        float xRoll = getPitchDegrees();

        //auto levelling
        if (!ControlHandler.leftDown && !ControlHandler.rightDown && !ControlHandler.upDown && !ControlHandler.downDown)
        {

                // Here levelling is proportional with no minimum, unlike the aeroplane's fixed 0.1
                // floor, so small tilts settle slowly.
                float tempMulZ = zRoll / 180;

                if(!cancelHeliForces)
                    body.angularVelocity += Quaternion.identity * (body.transform.forward * 1 * -tempMulZ)*helicopterPercent;

                float tempMulX = xRoll / 180;

                 if(!cancelHeliForces)
                    body.angularVelocity += Quaternion.identity * ((body.transform.right * 0.1f * -tempMulX)* helicopterPercent);
        }

        // Overwrites the speeds that doAirplane wrote. These are the values doCombined reads on
        // the next step.
        Vector3 tempLocalVel = body.transform.InverseTransformDirection(body.velocity);

        forwardSpeed = tempLocalVel.z;
        fallingSpeed = -tempLocalVel.y;
    }

    /// <summary>
    /// Wraps an angle into the range -180 to 180. For example 350 becomes -10, -30 stays -30 and
    /// 190 becomes -170.
    /// </summary>
    float fixDegrees(float iVal) {
        
        float xVal = iVal;
        
        while(xVal<0) {
            xVal+=360f;
        }
        while(xVal>360f) {
            xVal-=360f;
        }
        
        
        if(xVal>180f) {
            xVal-=360f;
        }
        
        return xVal;
    }

    public bool validPitch() {
        float xVal = fixDegrees(body.transform.localEulerAngles.x);        
        // Valid while the pitch size is under 25 degrees times the vertical stick amount, so with
        // the stick centred no pitch passes.
        return Mathf.Abs(xVal) < 25 * Mathf.Abs(ControlHandler.vertAmount);
    }

    public bool validYaw() {
        float xVal = fixDegrees(body.transform.localEulerAngles.y);	
        // After wrapping, only an angle of exactly 180 fails this test.
        return Mathf.Abs(xVal) < 180;
    }
    
    public bool validRoll() {
        float xVal =	fixDegrees(body.transform.localEulerAngles.z);	
		// Valid while the roll is within 12 degrees either way.
		return Mathf.Abs(xVal) < 12;
    }

    public float getYawDegrees() {
        return fixDegrees(body.transform.localEulerAngles.y);
    }

    /// <summary>
    /// Roll about the local z axis in signed degrees, used by both roll controllers and by
    /// auto-levelling.
    /// </summary>
    public float getRollDegrees() {
        return fixDegrees(body.transform.localEulerAngles.z);
        
    }

    public float getPitchDegrees() {
        return fixDegrees(body.transform.localEulerAngles.x);
        
    }

    public void setSkin(int inVal) {
	}
    /// <summary>
    /// Walks the hierarchy depth first and gives the material to every object whose name starts
    /// with "p_", whatever its depth.
    /// </summary>
    void setSkinRecursive(GameObject g, Material sourceMaterials )
    {
        if (g.name.IndexOf("p_") == 0) {

            if (g.renderer != null)
            {
                g.renderer.material = sourceMaterials;
            }
        }

        foreach (Transform child in g.transform)
        {
            GameObject g2 = child.gameObject;
            setSkinRecursive(g2, sourceMaterials);
        }

    }



}
