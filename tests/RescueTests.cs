/*
 * End-to-end checks that boot the game through Play, start a level and step frames. They then
 * compare rescue progress, HUD text, radar targets, tutorial hints and flashes against the game's
 * static singletons. Every test except the last calls Play.boot first, because earlier tests leave
 * static state behind.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RescueTests {
	[Fact]
	public void hoveringLowOverTheStrandedRescuesEveryone() {
		Play.boot();
		Motorcycle_Controller plane = Play.startLevel(1);
		Passenger[] stranded = {GameObject.Find("Passenger0").GetComponent<Passenger>(), GameObject.Find("Passenger1").GetComponent<Passenger>()};
		Assert.Equal(2, plane.passengersToCollect);
		Assert.InRange(stranded[0].animation["WavingHelp"].speed, 0.74f, 1.14f);

		Play.rescue(plane, 2);
		Assert.Equal(2, plane.passengersCollected);
		Assert.Equal(0, plane.hangersOn);
		Assert.All(stranded, passenger => Assert.False(passenger.gameObject.activeSelf));
		Assert.Equal(Passenger.charState.donesies, stranded[1].myState);
		Play.frames(1);
		Assert.Equal("Everyone rescued, fly them to safety!", Instructor.self.hintText.text);
	}

	[Fact]
	public void theHudShowsTheDistanceThenTheSavedThenTheLandingZone() {
		Play.boot();
		Motorcycle_Controller plane = Play.startLevel(1);
		Play.frames(10);
		// At the start of level 1 the HUD shows a distance of 450. After one rescue it shows 1 of
		// 2 saved. Once both are aboard it shows a distance again, now 440m, with the unit inside
		// the colour wrap.
		Assert.Equal("Distance: " + TT.blue("450") + "m", MooHud.self.hudText.text);
		Play.rescue(plane, 1);
		Play.frames(10);
		Assert.Equal("Saved: " + TT.red("1") + "/" + TT.blue("2"), MooHud.self.hudText.text);
		Play.rescue(plane, 2);
		Play.frames(10);
		Assert.Equal("Distance: " + TT.blue("440m"), MooHud.self.hudText.text);

		// Booting again resets static state, so a second level can start in the same test.
		Play.boot();
		Play.startLevel(20);
		Play.frames(10);
		Assert.Equal("Free Play", MooHud.self.hudText.text);
	}

	[Fact]
	public void theRadarPointsAtEachPersonThenAtTheLandingZone() {
		Play.boot();
		Motorcycle_Controller plane = Play.startLevel(1);
		Play.frames(2);
		// Of the three radar textures, the first is hidden before the rescue and shown after it,
		// while the other two flip the opposite way.
		Assert.Equal(new bool[] {false, true, true}, MeshRadar.texes.Select(tex => tex.renderer.enabled));
		Assert.True(MeshRadar.self.needleBit.activeSelf);
		Assert.Equal(MeshRadar.self.mat_green, MeshRadar.texes[0].renderer.material);

		Play.rescue(plane, 2);
		Play.frames(2);
		Assert.Equal(new bool[] {true, false, false}, MeshRadar.texes.Select(tex => tex.renderer.enabled));
		Assert.False(MeshRadar.self.needleBit.activeSelf);
		Assert.True(MeshRadar.self.otherNeedleBit.activeSelf);
	}

	[Fact]
	public void radarTargetsStayInStepThroughRemoveEnableAndClear() {
		Play.boot();
		GameObject[] targets = {new GameObject("a"), new GameObject("b"), new GameObject("c")};
		foreach(GameObject target in targets) {
			MeshRadar.registerTarget(target);
		}
		// The middle texture is kept to prove it gets destroyed. The doubled removeTarget must
		// leave the target, enabled and texture lists the same length.
		GameObject middleTex = MeshRadar.texes[1];
		MeshRadar.removeTarget(targets[1]);
		MeshRadar.enableTarget(targets[2], false);
		MeshRadar.removeTarget(targets[1]);
		Play.frames(1);
		// == null uses Unity's overloaded equality, which is true for destroyed objects.
		Assert.True(middleTex == null);
		Assert.Equal(new GameObject[] {targets[0], targets[2]}, MeshRadar.targetList);
		Assert.Equal(new bool[] {true, false}, MeshRadar.enabledList);
		Assert.Equal(2, MeshRadar.texes.Count);

		GameObject lastTex = MeshRadar.texes[1];
		GameObject.Destroy(targets[2]);
		Play.frames(1);
		MeshRadar.self.needleBit.SetActive(false);
		MeshRadar.clearTargets();
		Play.frames(1);
		Assert.Empty(MeshRadar.targetList);
		Assert.Empty(MeshRadar.enabledList);
		Assert.Empty(MeshRadar.texes);
		Assert.True(lastTex == null);
		Assert.True(MeshRadar.self.needleBit.activeSelf);
	}

	[Fact]
	public void theTutorialHintFreezesTheGameUntilThePlayerObeys() {
		Play.boot();
		Play.startLevel(0);
		Play.frames(60);
		Assert.Equal("Push the throttle to full.", Instructor.self.hintText.text);
		Assert.True(Instructor.indefinite && Instructor.self.pointers[0].activeSelf);
		// While the hint waits indefinitely, timeScale stays at 0.
		Play.frames(60);
		Assert.Equal(0, Time.timeScale);

		// Holding W for 40 frames obeys the hint, which then moves on to the second pointer and
		// lets time run again.
		Play.frames(40, KeyCode.W);
		Assert.Equal("Gain a little height!", Instructor.self.hintText.text);
		Assert.False(Instructor.indefinite);
		Assert.True(Instructor.self.pointers[1].activeSelf && !Instructor.self.pointers[0].activeSelf);
		Play.frames(60);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void aFlashGoesByItself() {
		Play.boot();
		Instructor.flash("Hello", true);
		// The flash is still showing after 150 frames and is gone one frame later, with its text
		// and first pointer hidden.
		Play.frames(150);
		Assert.True(Instructor.isFlashing && Instructor.self.hintText.gameObject.activeSelf);
		Play.frames(1);
		Assert.False(Instructor.isFlashing || Instructor.self.hintText.gameObject.activeSelf || Instructor.self.pointers[0].activeSelf);
	}

	[Fact]
	public void textHelpersGroupThousandsAndWrapColours() {
		Assert.Equal("12,340", TT.formatLargeCurrency(12340));
		Assert.Equal("1,234", TT.formatDistance(1234.9f));
		Assert.Equal("<color=green>ok</color>", TT.green("ok"));
	}
}
