/*
 * Makes the HUD camera reachable from static code, set on Awake.
 */
using UnityEngine;

public class MooCam : MonoBehaviour {
	public static Camera cam;

	void Awake() {
		cam = GetComponent<Camera>();
	}
}
