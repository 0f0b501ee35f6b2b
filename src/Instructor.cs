/*
 * Shows a hint text and up to nine pointers, either for flashTime fixed steps or, through
 * flashIndefinite, until hidden with a game pause held. hideAllInstruction clears everything and
 * releases the pause. isFlashing tells Program.status to report the hint.
 */
using UnityEngine;

public class Instructor : MonoBehaviour {
	public static Instructor self;
	public static bool isFlashing;
	public static bool indefinite;

	public GUIText hintText;
	public GameObject[] pointers;
	public int flashTime = 150;

	/// <summary>
	/// -1 means no countdown is running.
	/// </summary>
	int flashTimer = -1;

	void Awake() {
		self = this;
	}

	public static void flash(string inText, bool p0, bool p1 = false, bool p2 = false, bool p3 = false, bool p4 = false, bool p5 = false, bool p6 = false, bool p7 = false, bool p8 = false) {
		self.show(inText, new bool[] {p0, p1, p2, p3, p4, p5, p6, p7, p8});
		indefinite = false;
		self.flashTimer = self.flashTime;
	}

	public static void flashIndefinite(string inText, bool p0, bool p1, bool p2, bool p3, bool p4, bool p5, bool p6, bool p7, bool p8) {
		self.show(inText, new bool[] {p0, p1, p2, p3, p4, p5, p6, p7, p8});
		indefinite = true;
		self.flashTimer = -1;
		Persistent.doHintPause();
	}

	public static void hideAllInstruction() {
		isFlashing = false;
		indefinite = false;
		self.flashTimer = -1;
		self.hintText.gameObject.SetActive(false);
		foreach(GameObject pointer in self.pointers) {
			pointer.SetActive(false);
		}
		Persistent.undoHintPause();
	}

	void show(string inText, bool[] inPointers) {
		isFlashing = true;
		hintText.text = inText;
		hintText.gameObject.SetActive(true);
		for(int i = 0; i < pointers.Length; i++) {
			// Nine flags are always passed, so pointers must hold no more than nine.
			pointers[i].SetActive(inPointers[i]);
		}
	}

	public void FixedUpdate() {
		// Starting from 150, the timer reaches -1 and hides the hint on the 151st step.
		if(flashTimer > -1) {
			flashTimer--;
			if(flashTimer == -1) {
				hideAllInstruction();
			}
		}
	}
}
