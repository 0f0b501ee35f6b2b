/*
 * On Awake, copies the level's start, mid, end and wind points into statics. On Start, registers
 * the end point with the radar, where Program.status reports it as the landing-zone dot.
 */
using UnityEngine;

public class AirportManager : MonoBehaviour {
	public static int selectedAirplaneId = 0;

	public static GameObject currentStartPoint;
	public static GameObject currentMidPoint;
	public static GameObject currentEndPoint;
	public static GameObject currentWindPoint;

	public GameObject startPoint;
	public GameObject midPoint;
	public GameObject endPoint;
	public GameObject windPoint;

	void Awake() {
		currentStartPoint = startPoint;
		currentMidPoint = midPoint;
		currentEndPoint = endPoint;
		currentWindPoint = windPoint;
	}

	void Start() {
		MeshRadar.registerTarget(endPoint, true);
	}
}
