using UnityEngine;

public class MeshAltimeter : MonoBehaviour {
	public static MeshAltimeter self;
	public GameObject needleHolder;	

	// Use this for initialization
	void Start () {
		self = this;
		
	}

	/// <summary>
	/// Does nothing until Start has set self.
	/// </summary>
	public static void setPos() {
		if(self != null) {
			// An x of -Screen.width lies left of the screen edge. The z of 0.666 is the distance
			// from the camera.
			self.transform.position = MooCam.cam.ScreenToWorldPoint(
				new Vector3(
					Screen.width*-1,					//width, is always at border of left
					Screen.height *0.666f,				//taken as a ratio to keep it in place
					0.666f
				)
			);
		}
	}

	// Update is called once per frame
	void Update () {
		if(!Persistent.inBackScreen && Motorcycle_Controller.goodToGo) {
			setPos();

			if(needleHolder != null) {	
				// Needle turns -4 degrees per altitude unit, e.g. 10 gives -40.
				float needleNumber = Motorcycle_Controller.altitude*-4;

				if(needleNumber > 300) {needleNumber = 300;}

				needleHolder.transform.localEulerAngles = new Vector3(0,0,needleNumber);
			}
		}

	}
}
