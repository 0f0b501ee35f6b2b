/*
 * Registers this area in LevelScript as the exit or pickup trigger. Each fixed step, it sets the
 * matching flag by testing the plane's position against this collider's bounds.
 */
using UnityEngine;

public class BoardingTriggers : MonoBehaviour {
	public bool isExit;
	public GameObject[] beacons;

	void Awake() {
		if(isExit) {
			LevelScript.exitTrigger = gameObject;
		}
		else {
			LevelScript.pickupTrigger = gameObject;
		}
	}

	void FixedUpdate() {
		bool inside = Motorcycle_Controller.self != null && collider.bounds.Contains(Motorcycle_Controller.self.transform.position);

		if(isExit) {
			LevelScript.inExitArea = inside;
		}
		else {
			LevelScript.inPickupArea = inside;
		}
	}

	public void clearBeacons() {
		foreach(GameObject beacon in beacons) {
			beacon.SetActive(false);
		}
	}
}
