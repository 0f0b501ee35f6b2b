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
			string[] words = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0) {
				continue;
			}
			int count;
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
		string state = Persistent.inBackScreen ? "exit screen"
			: LevelManager.loading ? "loading"
			: Motorcycle_Controller.hasCrashed ? "crashed"
			: Motorcycle_Controller.hasFinished ? "finished"
			: LevelManager.playing ? "playing" : "";
		if(Persistent.self.introMenu.activeSelf) {
			state += (state == "" ? "" : ", ") + "intro";
		}
		string flight = plane == null ? "no plane" : string.Format("plane {0} alt {1:0.00} speed {2:0.0} | throttle {3:0.00} {4} {5} | saved {6}/{7}",
			plane.transform.position, Motorcycle_Controller.altitude, plane.body.velocity.magnitude,
			ControlHandler.throttleAmount, ControlHandler.osplane_enabled ? "aeroplane" : "helicopter", ControlHandler.gear_forwards ? "forward" : "reverse",
			plane.passengersCollected, plane.passengersToCollect);
		string hint = Instructor.isFlashing ? Instructor.self.hintText.text : "";
		string toast = Persistent.toastTimer > -1 ? Persistent.self.toast1.text.Trim() : "";
		return plain(string.Format("frame {0} | level {1} {2} | {3} | hud: {4} | hint: {5} | toast: {6}",
			Time.frameCount, LevelManager.currentLevelID, state, flight, MooHud.self.hudText.text, hint, toast));
	}

	static string plain(string inText) {
		return Regex.Replace(inText, "</?color[^>]*>", "");
	}
}
