/*
 * Builds every scene in code: index 0 is a loading screen, index 1 holds the persistent game
 * objects, and indices 2 to 31 each hold the same level with its plane. The builders only create
 * GameObjects, add components and fill their public fields; what happens next is left to those
 * components. Objects are made active unless a flag says otherwise, and several parts start hidden
 * for the game to show later.
 */
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Thirty levels take scene indices 2 through 31, all built by buildLevel.
	/// </summary>
	const int LEVEL_COUNT = 30;

	public static void register() {
		Host.addScene(0, buildLoading);
		Host.addScene(1, buildGame);
		for(int i = 0; i < LEVEL_COUNT; i++) {
			Host.addScene(2 + i, buildLevel);
		}
	}

	/// <summary>
	/// The parent is set before localPosition, so the position is relative to the parent; with no
	/// parent it is a world position.
	/// </summary>
	static GameObject make(string name, GameObject parent, Vector3 localPosition, bool active = true) {
		GameObject obj = new GameObject(name);
		if(parent != null) {
			obj.transform.parent = parent.transform;
		}
		obj.transform.localPosition = localPosition;
		obj.SetActive(active);
		return obj;
	}

	static GameObject make(string name, GameObject parent = null, bool active = true) {
		return make(name, parent, Vector3.zero, active);
	}

	static GUIText text(string name, GameObject parent, bool active = true) {
		return make(name, parent, active).AddComponent<GUIText>();
	}

	/// <summary>
	/// Creates a root-level object holding one box. The Physics raycast tests bit 1 &lt;&lt; layer
	/// against its mask, so layer 10 is mask bit 1024.
	/// </summary>
	static BoxCollider box(string name, Vector3 center, Vector3 size, int layer) {
		GameObject obj = make(name, null, center);
		obj.layer = layer;
		BoxCollider collider = obj.AddComponent<BoxCollider>();
		collider.size = size;
		return collider;
	}

	static void buildLoading() {
		make("Loading").AddComponent<LoadingScript>();
		text("GUIText_Loading", null).text = "Loading...";
		make("GUITexture_Loading");
		make("CAM_Loading").AddComponent<Camera>();
	}

	static void buildGame() {
		GameObject root = make("Persistent");
		Persistent persistent = root.AddComponent<Persistent>();

		GameObject mainCam = make("Main Camera", root, new Vector3(0, 3, -8));
		mainCam.AddComponent<Camera>();
		mainCam.AddComponent<CameraFollow2D>();
		GameObject hudCam = make("HUD Camera", root);
		hudCam.AddComponent<Camera>();
		hudCam.AddComponent<MooCam>();

		GameObject radar = make("Radar", root);
		MeshRadar meshRadar = radar.AddComponent<MeshRadar>();
		meshRadar.planeOverlay = make("PlaneOverlay", radar);
		meshRadar.needleBit = make("Needle", radar);
		// The second radar needle starts inactive.
		meshRadar.otherNeedleBit = make("OtherNeedle", radar, false);
		meshRadar.mat_yellow = new Material("yellow");
		meshRadar.mat_green = new Material("green");
		meshRadar.mat_white = new Material("white");
		meshRadar.mat_red = new Material("red");
		meshRadar.mat_grey = new Material("grey");

		MooHud hud = make("Hud", root).AddComponent<MooHud>();
		hud.hudText = text("HudText", hud.gameObject);
		// The same radar object goes to both MooHud and Persistent; Program.status reports the
		// radar as hidden when it is inactive.
		hud.radar_quad = radar;

		GameObject velo = make("Velo", root);
		velo.AddComponent<MeshVelo>().needleHolder = make("VeloNeedle", velo);
		GameObject altimeter = make("Altimeter", root);
		altimeter.AddComponent<MeshAltimeter>().needleHolder = make("AltimeterNeedle", altimeter);

		Instructor instructor = make("Instructor", root).AddComponent<Instructor>();
		// The hint text and all nine pointers start hidden. Instructor.show reads nine flags by
		// pointer index, so this count must stay at nine.
		instructor.hintText = text("HintText", instructor.gameObject, false);
		instructor.pointers = new GameObject[9];
		for(int i = 0; i < 9; i++) {
			instructor.pointers[i] = make("Pointer" + i, instructor.gameObject, false);
		}

		ControlHandler controls = make("Controls", root).AddComponent<ControlHandler>();
		controls.throttleStick = make("ThrottleStick", controls.gameObject).AddComponent<ThrottleStick>();

		SoundHandler sound = make("Sound", root).AddComponent<SoundHandler>();
		sound.clip_water_external = new AudioClip("water_external");
		sound.clip_touch = new AudioClip("touch");
		sound.clip_gear_up = new AudioClip("gear_up");
		sound.clip_gear_down = new AudioClip("gear_down");
		sound.clip_stall = new AudioClip("stall");
		sound.clip_chatter = new AudioClip[] {new AudioClip("chatter1"), new AudioClip("chatter2"), new AudioClip("chatter3")};

		make("MooManager", root).AddComponent<MooManager>();
		// The intro menu starts inactive, and Program.status adds "intro" only while it is active.
		// Its advert flag makes popUp show the advert.
		persistent.introMenu = make("IntroMenu", root, false);
		persistent.introMenu.AddComponent<MooMenu>().hasAdvert = true;
		persistent.backScreen = make("ExitScreen", root, false).AddComponent<MooMenu>();

		persistent.gui_main = make("GUI_Main", root);
		persistent.introCube = make("IntroCube", root, new Vector3(12, 10, 68));
		persistent.radar_quad = radar;
		persistent.velo_quad = velo;
		persistent.altimeter_quad = altimeter;
		// Both toasts start inactive until the game shows them.
		persistent.toast1 = text("Toast1", root, false);
		persistent.toast2 = text("Toast2", root, false);
	}

	static void buildLevel() {
		// The ground on layer 10 spans x -40..40, y -0.5..0.5 and z -10..120, so its top is at y
		// 0.5. The water, on layer 4 and tagged Water, spans z -50..-10, behind the start.
		box("Ground", new Vector3(0, 0, 55), new Vector3(80, 1, 130), 10);
		BoxCollider water = box("Water", new Vector3(0, 0, -30), new Vector3(80, 1, 40), 4);
		water.gameObject.tag = "Water";

		AirportManager airport = make("Airport").AddComponent<AirportManager>();
		// The start, mid and end points sit on the ground's top, at z 0, 45 and 90.
		airport.startPoint = make("StartPoint", null, new Vector3(0, 0.5f, 0));
		airport.midPoint = make("MidPoint", null, new Vector3(0, 0.5f, 45));
		airport.endPoint = make("EndPoint", null, new Vector3(0, 0.5f, 90));
		airport.endPoint.transform.localEulerAngles = new Vector3(-90, 0, 0);
		airport.windPoint = make("WindPoint", null, new Vector3(0, 0.5f, 0));
		airport.windPoint.transform.localScale = Vector3.one * 0.05f;

		for(int i = 0; i < 2; i++) {
			// Two passengers, tagged Passenger, stand at x -0.5 and 0.5 beside the mid point.
			GameObject passenger = make("Passenger" + i, null, new Vector3(i - 0.5f, 0.5f, 45));
			passenger.tag = "Passenger";
			passenger.AddComponent<Animation>();
			passenger.AddComponent<Passenger>();
		}

		// A trigger centred on the end point, spanning z 70..110 and y -2.5..3.5. As a trigger it
		// is left out of raycasts and ground checks, and BoardingTriggers tests the plane's
		// position against its bounds.
		BoxCollider zone = box("LandingZone", new Vector3(0, 0.5f, 90), new Vector3(40, 6, 40), 0);
		zone.isTrigger = true;
		BoardingTriggers exit = zone.gameObject.AddComponent<BoardingTriggers>();
		exit.isExit = true;
		// Beacons sit at x ±5 inside the zone; clearBeacons hides them.
		exit.beacons = new GameObject[] {make("Beacon0", zone.gameObject, new Vector3(-5, 0, 0)), make("Beacon1", zone.gameObject, new Vector3(5, 0, 0))};

		make("ReturningPlayerSign").AddComponent<NumPlaysConditional>();
		make("LevelScript").AddComponent<LevelScript>();

		buildPlane();
	}

	static void buildPlane() {
		// The body's world y is 0.5 + 0.25 = 0.75. The Rigidbody sits on the body, so physics
		// moves the body and not this root.
		GameObject root = make("Plane", null, new Vector3(0, 0.5f, 0));
		GameObject body = make("Body", root, new Vector3(0, 0.25f, 0));
		Motorcycle_Controller plane = body.AddComponent<Motorcycle_Controller>();
		plane.body = body.AddComponent<Rigidbody>();
		plane.body.mass = 0.8f;
		body.AddComponent<AudioSource>();

		// The wheels sit at body y 0.75 - 0.2 = 0.55, so with radius 0.05 their lowest point, 0.5,
		// meets the ground's top.
		plane.wheel_front_left = wheel("WheelFrontLeft", body, new Vector3(-0.3f, -0.2f, 0.4f));
		plane.wheel_front_right = wheel("WheelFrontRight", body, new Vector3(0.3f, -0.2f, 0.4f));
		plane.wheel_rear_left = wheel("WheelRearLeft", body, new Vector3(-0.3f, -0.2f, -0.4f));
		plane.wheel_rear_right = wheel("WheelRearRight", body, new Vector3(0.3f, -0.2f, -0.4f));

		plane.rope = make("Rope", body, false);
		plane.ropeMarker = make("RopeMarker", body, false);

		// Two hidden tracers at x -0.5 and 0.5, each with a hidden marker child.
		plane.tracers = new GameObject[2];
		plane.tracerMarkers = new GameObject[2];
		for(int i = 0; i < 2; i++) {
			plane.tracers[i] = make("Tracer" + i, body, new Vector3(i - 0.5f, 0, 0), false);
			plane.tracerMarkers[i] = make("TracerMarker" + i, plane.tracers[i], false);
		}
		plane.tracerMat = new Material("tracer");

		// The water trails start hidden; Program.status reports "water trails" when WaterTrail1 is
		// active.
		plane.waterTrail1 = make("WaterTrail1", body, new Vector3(-0.3f, -0.25f, 0), false);
		plane.waterTrail2 = make("WaterTrail2", body, new Vector3(0.3f, -0.25f, 0), false);
		plane.waterTrailMiddle = make("WaterTrailMiddle", body, new Vector3(0, -0.25f, 0), false);

		// Camera targets behind and above the body, with a higher, farther one for the up view.
		plane.camTargPos = make("CamTarget", body, new Vector3(0, 2, -6));
		plane.camTargPosUP = make("CamTargetUp", body, new Vector3(0, 3, -8));

		plane.engineBit = make("Engine", body);
		plane.propellor1 = make("Propellor1", plane.engineBit, new Vector3(-0.5f, 0.2f, 0));
		plane.propellor2 = make("Propellor2", plane.engineBit, new Vector3(0.5f, 0.2f, 0));
		plane.fold_left = new GameObject[] {make("WingFoldLeft", body)};
		plane.fold_right = new GameObject[] {make("WingFoldRight", body)};
		plane.flap_left = new GameObject[] {make("FlapLeft", body)};
		plane.flap_right = new GameObject[] {make("FlapRight", body)};
		// The middle folds and flaps are empty arrays, not null.
		plane.fold_mid = new GameObject[0];
		plane.flap_mid = new GameObject[0];
		plane.wingFlaps_Left = new GameObject[0];
		plane.wingFlaps_Right = new GameObject[0];
	}

	static WheelCollider wheel(string name, GameObject body, Vector3 localPosition) {
		WheelCollider wheel = make(name, body, localPosition).AddComponent<WheelCollider>();
		wheel.radius = 0.05f;
		return wheel;
	}
}
