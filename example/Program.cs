/*
 * Runs the game without a screen, driven from standard input. It registers the scenes, loads scene
 * 0, runs two host frames and prints a status line. Then it reads lines of the form FRAMES [KEY
 * ...], runs that many frames with those keys held, and prints the status again. The status is
 * built from the game's static fields and singletons.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		if(args.Contains("--editor")) {
			Application.platform = RuntimePlatform.WindowsEditor;
		}
		Scenes.register();
		Application.LoadLevel(0);
		Host.frame();
		Host.frame();
		Console.WriteLine(status());

		string line;
		while((line = Console.ReadLine()) != null) {
			// Text after '#' is dropped and the rest is split on whitespace. For example, "10 W
			// Space # climb" gives count 10 with keys W and Space, and a blank or comment-only
			// line is skipped.
			string[] words = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0) {
				continue;
			}
			int count;
			// Key names are matched without regard to case, so "space" is accepted. A bad count or
			// any unknown key rejects the whole line.
			if(!int.TryParse(words[0], out count) || !words.Skip(1).All(word => Enum.TryParse(word, true, out KeyCode _))) {
				Console.WriteLine("not FRAMES [KEY ...] with Unity KeyCode names: " + line);
				continue;
			}
			KeyCode[] keys = words.Skip(1).Select(word => Enum.Parse<KeyCode>(word, true)).ToArray();
			if(Persistent.inBackScreen && keys.Contains(KeyCode.Return)) {
				Persistent.hideBackScreen();
			}
			for(int i = count; i > 0; i--) {
				Host.frame(keys);
			}
			Console.WriteLine(status());
		}
	}

	public static string status() {
		Motorcycle_Controller plane = Motorcycle_Controller.self;
		// The first matching case wins: exit screen, then loading, crashed, finished and playing,
		// or an empty string if none applies.
		string state = Persistent.inBackScreen ? "exit screen"
			: LevelManager.loading ? "loading"
			: Motorcycle_Controller.hasCrashed ? "crashed"
			: Motorcycle_Controller.hasFinished ? "finished"
			: LevelManager.playing ? "playing" : "";
		if(Persistent.self.introMenu.activeSelf) {
			state += (state == "" ? "" : ", ") + "intro";
		}
		string flight = plane == null ? "no plane" : string.Format("plane {0} alt {1:0.00} speed {2:0.0}{3} | throttle {4:0.00} {5} {6} | saved {7}/{8}",
			plane.transform.position, Motorcycle_Controller.altitude, plane.body.velocity.magnitude, plane.waterTrail1.activeSelf ? " water trails" : "",
			ControlHandler.throttleAmount, ControlHandler.osplane_enabled ? "aeroplane" : "helicopter", ControlHandler.gear_forwards ? "forward" : "reverse",
			plane.passengersCollected, plane.passengersToCollect);
		int arrows = 0;
		bool dot = false;
		// Only markers that are drawn count. The one whose target is the current end point is
		// reported as the landing-zone dot, and every other drawn marker as an arrow.
		for(int i = 0; i < MeshRadar.texes.Count; i++) {
			if(MeshRadar.texes[i].renderer.enabled) {
				dot |= MeshRadar.targetList[i] == AirportManager.currentEndPoint;
				arrows += MeshRadar.targetList[i] == AirportManager.currentEndPoint ? 0 : 1;
			}
		}
		string radar = !MooHud.self.radar_quad.activeSelf ? "hidden" : arrows + " arrows" + (dot ? ", landing zone dot" : "");
		string needles = string.Format("alt {0:0} speed {1:0}", turned(MeshAltimeter.self.needleHolder), turned(MeshVelo.self.needleHolder));
		string hint = Instructor.isFlashing ? Instructor.self.hintText.text : "";
		string toast = Persistent.toastTimer > -1 ? Persistent.self.toast1.text.Trim() : "";
		return plain(string.Format("frame {0} | level {1} {2} | {3} | hud: {4} | radar: {5} | needles: {6} | hint: {7} | toast: {8}",
			Time.frameCount, LevelManager.currentLevelID, state, flight, MooHud.self.hudText.text, radar, needles, hint, toast));
	}

	static float turned(GameObject needle) {
		// Turns the needle's z rotation into degrees turned clockwise: z 270 gives 90, and z 0
		// gives 0.
		return (360 - needle.transform.localEulerAngles.z) % 360;
	}

	static string plain(string inText) {
		// Strips the color tags that TT adds, so the status stays plain text.
		return Regex.Replace(inText, "</?color[^>]*>", "");
	}
}
