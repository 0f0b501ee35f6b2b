/*
 * Turns the speed needle to match forward speed while play is on and the back screen is not
 * showing.
 */
using UnityEngine;

public class MeshVelo : MonoBehaviour {
	public static MeshVelo self = null;
	public static bool discharging = false;
	public GameObject needleHolder;	

	// Use this for initialization
	void Start () {
		self = this;
	}

	public static void setPos() {

	}

	bool isPointOverTank(float inX, float inY) {
		float scaled_x = inX/Screen.width;
		float scaled_y = inY/Screen.height;

		return (scaled_x < 0.2f) && (scaled_y > 0.5f && scaled_y < 0.8f);
	}

	public void FixedUpdate() {
		
	}

	// Update is called once per frame
	void Update () {
		if(!Persistent.inBackScreen && Motorcycle_Controller.goodToGo) {
			setPos();

			if(needleHolder != null) {
				float forwardSpeed = Motorcycle_Controller.forwardSpeed;
				float knots = (forwardSpeed*100.0f)/(700.0f);

				// The net factor is 20 degrees per unit of speed, e.g. 10 gives 200; negative
				// speeds rest at 0.
				knots*=5.0f*28.0f;

				if(knots < 0) {knots = 0;}

				needleHolder.transform.localEulerAngles = new Vector3(0.0f, 0.0f, -knots);
			}
		}

	}


}
