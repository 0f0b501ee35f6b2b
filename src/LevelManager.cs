/*
 * Runs the level cycle through static flags. tick starts the current level on Return or a touch,
 * but only while not playing, not loading and not in the back screen. startLevel resets the level,
 * loop, radar and instruction state, then loads scene 2 plus currentLevelID with loading set,
 * until RegisterBikeDidLoad switches to playing. LevelComplete and LevelCrash act only while
 * playing and not crashed. Completing stops play and advances the level, while a crash leaves
 * playing set so a restart can follow.
 */
using UnityEngine;

public class LevelManager {
	public static int currentLevelID = 0;
	public static bool playing;
	public static bool loading;
	public static bool has_selected_one_level;

	/// <summary>
	/// Indexed by Persistent.crash_reason, so a reason of 5 or more would throw in LevelCrash.
	/// </summary>
	static string[] crashNames = {"Too close!", "Crashed!", "Rough landing!", "Out of missiles!", "Out of bounds!"};

	public static int numPlays {
		get { return PlayerPrefs.GetInt("numPlays", 0); }
		set { PlayerPrefs.SetInt("numPlays", value); }
	}

	public static bool hasFinishedTutorial {
		get { return PlayerPrefs.GetInt("hasFinishedTutorial", 0) > 0; }
		set { PlayerPrefs.SetInt("hasFinishedTutorial", value ? 1 : 0); }
	}

	public static void tick() {
		if(!playing && !loading && !Persistent.inBackScreen) {
			if(Input.GetKeyDown(KeyCode.Return) || Input.touchCount > 0) {
				startLevel();
			}
		}
	}

	static void startLevel() {
		has_selected_one_level = true;
		loading = true;
		playing = false;
		numPlays++;

		LevelScript.clearMe();
		LoopScript.reset();
		MeshRadar.clearTargets();
		Instructor.hideAllInstruction();
		Persistent.crash_reason = Persistent.CRASH_REASON_CRASH;

		if(MooManager.self.currentMenu != null) {
			MooManager.self.currentMenu.gameObject.SetActive(false);
			MooManager.self.currentMenu = null;
		}

		Application.LoadLevel(2 + currentLevelID);
	}

	public static void RegisterBikeDidLoad() {
		loading = false;
		playing = true;
	}

	public static void LevelComplete() {
		if(!playing || Motorcycle_Controller.hasCrashed) {return;}

		playing = false;
		Motorcycle_Controller.setFinished();
		GoogleAnalytics.LogEvent("Level Complete: " + currentLevelID);
		Persistent.Toast("Level Complete!");
		currentLevelID++;
		Moo_Intro.show();
	}

	public static void LevelCrash() {
		if(!playing || Motorcycle_Controller.hasCrashed) {return;}

		Motorcycle_Controller.setCrashed();
		Persistent.Toast(crashNames[Persistent.crash_reason] + " Throttle to restart.");
	}

	public static void restartLevel() {
		startLevel();
	}
}
