/*
 * Pops up the intro menu that Persistent holds.
 */
using UnityEngine;

public class Moo_Intro {
	public static void show() {
		Persistent.self.introMenu.GetComponent<MooMenu>().popUp();
	}
}
