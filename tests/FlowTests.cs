using System;
using System.IO;
using UnityEngine;
using Xunit;

public class FlowTests {
	[Fact]
	public void bootHandsOverToPersistentWhichShowsTheIntro() {
		Play.boot();
		Assert.True(GameObject.Find("GUIText_Loading") == null);
		Assert.True(Persistent.self != null);
		Assert.True(Persistent.self.introMenu.activeSelf);
		Assert.True(MooManager.self.currentMenu.gameObject == Persistent.self.introMenu);
		Assert.True(AdHandler.showing);
		// Resources.Load names each placeholder after its path, so the cached material carries the
		// icon's own name.
		Assert.Equal("radarbonk", PoolManager.make("radarbonk").renderer.material.name);
	}

	[Fact]
	public void returnStartsTheLevelAndThePlaneRegisters() {
		Play.boot();
		Motorcycle_Controller plane = Play.startLevel();
		Assert.True(plane != null);
		Assert.True(LevelManager.playing && !LevelManager.loading);
		Assert.True(GameObject.Find("Persistent") == Persistent.self.gameObject);
		Assert.False(Persistent.self.introMenu.activeSelf);
		Assert.Equal(1, LevelManager.numPlays);
	}

	[Fact]
	public void aPlaneInALevelEnteredAnyOtherWayRemovesItself() {
		Play.boot();
		// Loading scene 2, level 0's scene, directly skips LevelManager.startLevel, so loading is
		// never set and the plane removes itself.
		Application.LoadLevel(2);
		Play.frames(3);
		Assert.True(GameObject.Find("Plane") == null);
		Assert.False(LevelManager.playing);
	}

	[Fact]
	public void landingSlowlyInTheZoneFinishesTheLevelButNotOutsideIt() {
		Play.boot();
		Motorcycle_Controller plane = Play.startLevel(1);
		Play.takeOff();
		// At z = 60 the plane lands but the level goes on with the beacon lit; at z = 85 the same
		// slow landing finishes it.
		Play.hoverAt(plane, new Vector3(0, 1.5f, 60));
		Play.throttle(0.25f);
		Play.frames(300);
		Assert.True(plane.onGround);
		Assert.True(LevelManager.playing);
		Assert.True(LevelScript.exitTrigger.GetComponent<BoardingTriggers>().beacons[0].activeSelf);

		Play.takeOff();
		Play.hoverAt(plane, new Vector3(0, 1.5f, 85));
		Play.throttle(0.25f);
		Play.frames(300);
		Assert.False(LevelManager.playing);
		Assert.True(Motorcycle_Controller.hasFinished);
		Assert.False(LevelScript.exitTrigger.GetComponent<BoardingTriggers>().beacons[0].activeSelf);
		// Completing moved currentLevelID from 1 to 2 and showed the intro, so Return loads scene
		// 4 (2 + 2) and play resumes within 5 frames.
		Assert.Equal(2, LevelManager.currentLevelID);
		Assert.True(Persistent.self.introMenu.activeSelf);
		Play.frames(1, KeyCode.Return);
		Play.frames(5);
		Assert.True(LevelManager.playing);
	}

	[Fact]
	public void aHardLandingCrashesWithoutFinishingAndThrottleRestartsTheLevel() {
		Play.boot();
		Motorcycle_Controller plane = Play.startLevel(1);
		Play.takeOff();
		// Dropping from 2.5 m with no throttle crashes; LevelCrash leaves playing set and builds
		// the toast from crashNames plus the restart hint.
		Play.hoverAt(plane, new Vector3(0, 2.5f, 85));
		Play.throttle(0);
		Play.frames(300);
		Assert.True(Motorcycle_Controller.hasCrashed);
		Assert.True(LevelManager.playing);
		Assert.Equal("Crashed! Throttle to restart.", Persistent.self.toast1.text);

		// 36 frames of W restart the level: the play count reaches 2 and the plane is back within
		// 0.1 of (0, 0.75, 0).
		Play.frames(36, KeyCode.W);
		Play.frames(5);
		Assert.False(Motorcycle_Controller.hasCrashed);
		Assert.True(LevelManager.playing);
		Assert.Equal(2, LevelManager.numPlays);
		Assert.True(Vector3.Distance(new Vector3(0, 0.75f, 0), Motorcycle_Controller.self.transform.position) < 0.1f);
	}

	[Fact]
	public void stayingInANoFlyZoneCrashesUnlessThePlaneLeavesIt() {
		Play.boot();
		Motorcycle_Controller plane = Play.startLevel(1);
		plane.inNoFlyZone();
		Play.frames(200);
		// After 200 frames (4 s) the toast shows (9). Leaving gives "Safe Zone" and no crash over
		// 1200 frames, while staying 1200 frames crashes with the last crash name.
		Assert.Contains("(9)", Persistent.self.toast1.text);
		plane.outNoFlyZone();
		Assert.Equal("Safe Zone", Persistent.self.toast1.text);
		Play.frames(1200);
		Assert.False(Motorcycle_Controller.hasCrashed);

		plane.inNoFlyZone();
		Play.frames(1200);
		Assert.True(Motorcycle_Controller.hasCrashed);
		Assert.Equal("Out of bounds! Throttle to restart.", Persistent.self.toast1.text);
	}

	[Fact]
	public void escapeOpensTheExitScreenAndContinueResumes() {
		Play.boot();
		Motorcycle_Controller plane = Play.startLevel(1);
		// Escape held for one frame, and the next frame shows the exit screen with time stopped,
		// the radar hidden, the engine muted and the advert hidden.
		Play.frames(1, KeyCode.Escape);
		Play.frames(1);
		Assert.True(Persistent.inBackScreen);
		Assert.True(Persistent.self.backScreen.gameObject.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.False(MooHud.self.radar_quad.activeSelf);
		Assert.Equal(0, plane.body.GetComponent<AudioSource>().volume);
		Assert.False(AdHandler.showing);

		Persistent.hideBackScreen();
		Play.frames(1);
		Assert.False(Persistent.inBackScreen);
		Assert.Equal(1, Time.timeScale);
		Assert.True(MooHud.self.radar_quad.activeSelf);
		Assert.Equal(1, plane.body.GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void aToastGoesAfterEightyFixedStepsAndToastIfEmptyKeepsIt() {
		Play.boot();
		Persistent.Toast("Hello");
		Persistent.ToastIfEmpty("Other");
		// ToastIfEmpty leaves Hello in place; the toast lasts through 80 frames, one fixed step
		// each at normal time scale, and is gone on the 81st.
		Play.frames(80);
		Assert.True(Persistent.self.toast1.gameObject.activeSelf);
		Assert.Equal("Hello", Persistent.self.toast2.text);
		Play.frames(1);
		Assert.False(Persistent.self.toast1.gameObject.activeSelf);
	}

	[Fact]
	public void radioChatterPlaysWhilePlaying() {
		Play.boot();
		Play.startLevel(1);
		Play.frames(10);
		Assert.Contains(SoundHandler.self.gameObject.GetComponentsInChildren<AudioSource>(), source => source.isPlaying && source.clip.name.StartsWith("chatter"));
	}

	[Fact]
	public void editorKeysWorkOnlyInTheEditor() {
		Play.boot();
		Play.startLevel(1);
		Play.frames(1, KeyCode.PageUp);
		Assert.True(LevelManager.playing);

		Play.boot(RuntimePlatform.WindowsEditor);
		Play.startLevel(1);
		Play.frames(1, KeyCode.B);
		Assert.True(Vector3.Distance(new Vector3(0, 1.5f, 85), Motorcycle_Controller.self.transform.position) < 0.1f);
		Play.frames(1, KeyCode.F1);
		Assert.True(Persistent.testing);
		Play.frames(1, KeyCode.PageUp);
		Assert.False(LevelManager.playing);
		Assert.Equal(2, LevelManager.currentLevelID);
		Play.frames(1, KeyCode.PageDown);
		Assert.Equal(1, LevelManager.numPlays);
		// An empty frame releases PageDown, since GetKeyDown only fires for a key not held the
		// frame before; without it the shifted PageDown would not register.
		Play.frames(1);
		Play.frames(1, KeyCode.LeftShift, KeyCode.PageDown);
		Assert.Equal(0, LevelManager.numPlays);
	}

	[Fact]
	public void aHoopIsNamedRegisteredOnTheRadarAndHiddenUntilReset() {
		Play.boot();
		Play.startLevel(1);
		LoopScript hoop = new GameObject("hoop").AddComponent<LoopScript>();
		hoop.init(3);
		Assert.Equal("PlaneHoop:3", hoop.name);
		Assert.Contains(hoop.gameObject, MeshRadar.targetList);
		Assert.False(hoop.gameObject.activeSelf);
		Assert.Equal(3, LoopScript.highestId);
		// restartLevel runs startLevel, whose LoopScript.reset and MeshRadar.clearTargets drop the
		// hoop's id and its radar entry.
		LevelManager.restartLevel();
		Assert.Equal(0, LoopScript.highestId);
		Assert.DoesNotContain(hoop.gameObject, MeshRadar.targetList);
	}

	[Fact]
	public void theReturningPlayerObjectGoesFromTheThirdStartOnceTheTutorialIsDone() {
		Play.boot();
		Play.startLevel(0);
		Assert.True(GameObject.Find("ReturningPlayerSign") != null);
		LevelManager.currentLevelID = 1;
		// Each restart adds a play, to 2 and then 3; the returning player sign shows at 2 plays
		// and is gone at 3.
		for(int plays = 2; plays <= 3; plays++) {
			LevelManager.restartLevel();
			Play.frames(5);
			Assert.Equal(plays < 3, GameObject.Find("ReturningPlayerSign") != null);
		}
	}

	[Fact]
	public void nativeToolsSkipAndroidOnADesktopAndGoThroughTheBridgeOnAndroid() {
		Play.boot();
		Assert.Equal("Skipping package check...", NativeTools.getPackages());

		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Application.platform = RuntimePlatform.Android;
		NativeTools.getPackages();
		NativeTools.doToast("Hi");
		NativeTools.getDate();
		Console.SetOut(console);
		Assert.Contains("com.sickle.lockpack.Locky.getPackages", log.ToString());
		Assert.Contains("new java.lang.String(Hi)", log.ToString());
		Assert.Contains("runOnUiThread", log.ToString());
	}
}
