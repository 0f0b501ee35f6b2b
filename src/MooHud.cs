/*
 * Single HUD instance: sets the HUD text, and shows or hides any object by changing whether it is
 * active.
 */
using UnityEngine;

public class MooHud : MonoBehaviour {
	public static MooHud self;
	public GUIText hudText;
	public GameObject radar_quad;

	void Awake() {
		self = this;
	}

	public static void setText(string inText) {
		self.hudText.text = inText;
	}

	public static void hide(GameObject inObj) {
		inObj.SetActive(false);
	}

	public static void show(GameObject inObj) {
		inObj.SetActive(true);
	}
}
