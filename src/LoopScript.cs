/*
 * Hoops each get an id, and the shared static currentId marks which one is current. Each active
 * hoop checks that id every physics tick and swaps its radar marker when it gains or loses
 * current.
 */
using UnityEngine;

public class LoopScript : MonoBehaviour {
	public static int currentId = 0;
	private bool isCurrent {get{return currentId == id;}}
	public bool alwaysOff = true;

	public static int highestId = 0;
	public static int numCollected = 0;
	private int id;


	public static bool did_get_all_loops = false;

	public static void reset() {
		currentId = 0;
		did_get_all_loops = false;
		highestId = 0;
		numCollected = 0;
	}

	// Use this for initialization
	void Start () {
	
	}

	public void init(int inVal) {
		id = inVal;

		gameObject.name = "PlaneHoop:"+id; 

		deactivateMe();

		MeshRadar.registerTarget(gameObject); 

		if(id >  highestId) {highestId=id;}

		if(alwaysOff) {
			gameObject.SetActive(false);
			return;
		}
		
		//first one shows
		if(id ==  0) {
			activateMe();
		}
	}

	bool lastCurrent;
	void FixedUpdate () {
		if(isCurrent && !lastCurrent) {
			activateMe();
			MeshRadar.removeTarget(gameObject);
			// The default marker is replaced with a white one, and losing current removes it
			// altogether.
			MeshRadar.registerTarget(gameObject, false, true);
		}
		else if(lastCurrent && !isCurrent) {
			deactivateMe();
			MeshRadar.removeTarget(gameObject);

		}
		lastCurrent = isCurrent;
	}

	private void activateMe() {
		if(alwaysOff) {return;}
	}

	private void deactivateMe() {
		if(alwaysOff) {return;}
	}

	public void scaleCallback(float inVal) {
		// Takes a percentage: 100 gives unit scale and 50 gives half.
		transform.localScale = Vector3.one*(inVal*0.01f);
	}

	public void planeContact() {

	}
}
