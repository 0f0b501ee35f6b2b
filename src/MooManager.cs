/*
 * Single instance that keeps the menu currently popped up.
 */
using UnityEngine;

public class MooManager : MonoBehaviour {
	public static MooManager self;
	public MooMenu currentMenu;

	void Awake() {
		self = this;
	}
}
