/*
 * Shows a radar whose dial turns with the craft's yaw. A needle gives the horizontal direction
 * between the craft and the mid point, or the end point once past the mid point. Registered
 * targets are mapped onto the dial, before the mid point as bouncing arrows for enabled
 * passengers, after it as a single end-point dot. Targets live in three parallel static lists
 * sharing one index each, so registering, removing and clearing must change all three together.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeshRadar : MonoBehaviour {
	public static float boundaryScalar = 0.4f; 
	public static float dotScale = 0.05f;
	
	/// <summary>
	/// Index i in texes, targetList and enabledList holds one target's marker, tracked object and
	/// visibility permission.
	/// </summary>
	public static List<GameObject> texes = new List<GameObject>{};
	public static List<GameObject> targetList = new List<GameObject>{};	
	public static List<bool> enabledList = new List<bool>{};

	public static Vector2 staticPosition;
	private Rect defaultRect;

	public static MeshRadar self;

	public Material mat_yellow;
	public Material mat_green;
	public Material mat_white;
	public Material mat_red;
	public Material mat_grey;

	// Use this for initialization
	void Start () {
		self = this;
	}

	void Awake() {
		self = this;
	}

	public static int frameCount = 0;
	// Update is called once per frame
	public GameObject planeOverlay;
	public GameObject needleBit;
	public GameObject otherNeedleBit;
	

	void Update () {
		// Runs only on even frames, so frameCount advances once per processed frame.
		if(Time.frameCount % 2 != 0) {return;}

		if(Motorcycle_Controller.goodToGo) {
			//--static radar--

			transform.localEulerAngles = new Vector3(0.0f, 0.0f, Motorcycle_Controller.self.body.transform.eulerAngles.y);
			// Reset after the dial turns, so the overlay keeps a zero world rotation.
			planeOverlay.transform.eulerAngles = Vector3.zero;	//always pointing same way

			//--end--

			//show the black triangle needle only until mid point
			if(Motorcycle_Controller.pastMidPoint) {
				if(needleBit.gameObject.activeSelf) {
					needleBit.gameObject.SetActive(false);
				}

				if(!otherNeedleBit.gameObject.activeSelf) {
					otherNeedleBit.gameObject.SetActive(true);
				}

				Vector3 vecToEnd = Motorcycle_Controller.self.body.transform.position - AirportManager.currentEndPoint.transform.position;
				// The angle is of the vector from the end point to the craft, e.g. a craft 10
				// units along +z of it gives 90 degrees.
				float angle = Mathf.Atan2(vecToEnd.z, vecToEnd.x)   * Mathf.Rad2Deg;
				
				otherNeedleBit.transform.localEulerAngles = new Vector3(0.0f, 0.0f, angle);
			}
			else {
				Vector3 vectorToNeedle = Motorcycle_Controller.self.body.transform.position - AirportManager.currentMidPoint.transform.position;
				float needleAngle = Mathf.Atan2(vectorToNeedle.z, vectorToNeedle.x)   * Mathf.Rad2Deg;
				
				needleBit.transform.localEulerAngles = new Vector3(0.0f, 0.0f, needleAngle);
			}

			//do the targets thing 
			//artillery style!
			for(int i = 0; i < targetList.Count; i++) {
				if(targetList[i] != null) {
					Vector2 thisPos = new Vector2(Motorcycle_Controller.self.body.position.x, Motorcycle_Controller.self.body.position.z);
					Vector2 targetPos = new Vector2(targetList[i].transform.position.x, targetList[i].transform.position.z);
					Vector2 distToTarget = targetPos - thisPos;

					//--calculate radial distance
					distToTarget /=240.12346f;

					//keep them in a circle
					if(distToTarget.magnitude > 1.0f) {
						// Targets beyond 240.12346 units are pinned to the rim.
						distToTarget = distToTarget.normalized;
					}

					// Pulls markers outward: 120.06 units gives m = 0.5, then about 0.354, a scale
					// of 0.646, and a position of 0.141 after boundaryScalar.
					distToTarget *= Mathf.Sin(distToTarget.magnitude*Mathf.PI/2.0f);

					float scale = 1.0f-distToTarget.magnitude;

					distToTarget *= boundaryScalar;

					// Past the mid point only the end point's marker is placed and shown, and
					// every other target is hidden.
					if(Motorcycle_Controller.pastMidPoint) {
						if(targetList[i].tag == "Passenger" || !enabledList[i]) {
							//hide passenger arrows
							if(texes[i].renderer.enabled) {
								texes[i].renderer.enabled = false;
							}
						}
						else if(targetList[i] == AirportManager.currentEndPoint) {
							//move the dot to the destination point
							
							texes[i].transform.localPosition  = new Vector3(distToTarget.x, distToTarget.y, -0.12f);
							if(!texes[i].renderer.enabled) {
								texes[i].renderer.enabled = true;
							}
						}
						else {
							if(texes[i].renderer.enabled) {
								texes[i].renderer.enabled = false;
							}
						}
					}
					else {
						// Before it, only enabled passengers show, unless arrows are
						// debug-disabled; nearer ones are larger, within 0.64742 to 0.8.
						if(targetList[i].tag == "Passenger" && enabledList[i] 
						&& !Persistent.debug_disable_arrows) {
							if(scale < 0.64742f) {
								scale = 0.64742f;
							}
							if(scale > 0.8f) {
								scale = 0.8f;
							}


							//--bonk cycle
							if(Time.time > bonkCycle + 0.24f) {
								// Once 0.24 s pass the cycle start, bonkCycle jumps 0.24 s ahead,
								// so shrinkVal runs from -0.24 to 0.24 and bounce from -0.48 to
								// 0.48 before repeating.
								bonkCycle = Time.time + 0.24f;
							}

							float shrinkVal = Time.time - bonkCycle;
							float bounce = shrinkVal * 2.0f;

							if(!texes[i].renderer.enabled) {
								texes[i].renderer.enabled = true;
							}

							//larger
							texes[i].transform.localPosition  = new Vector3(0.0f, 0.0f, -0.12f);
							texes[i].transform.localScale = Vector3.one*scale * bounce;
							
							//point at logo
							Vector3 start = Vector3.zero;
							Vector3 end = new Vector3(distToTarget.x, distToTarget.y, 0.0f);
							
							// Arrows sit at the centre and turn toward the target's mapped
							// position, with a 90 degree offset.
							float angle = Mathf.Atan2(end.y - start.y, end.x - start.x)   * Mathf.Rad2Deg;
							
							texes[i].transform.localEulerAngles = new Vector3(0.0f, 0.0f, angle - 90);
						}
						else {
							if(texes[i].renderer.enabled) {
								texes[i].renderer.enabled = false;
							}
						}
					}
				}
			}
		}

		frameCount++;
	}

	/// <summary>
	/// Lazily finds the radar via Persistent's radar quad and does nothing if it is still missing.
	/// The first set colour flag wins, forceForward also gives grey, and with no flag the material
	/// is left unchanged.
	/// </summary>
	public static void registerTarget(GameObject inObj, bool forceGreen = false, bool forceWhite = false, bool forceRed = false, bool forceGrey = false, bool forceForward = false) {
		if(self == null) {
			self = Persistent.self.radar_quad.GetComponent<MeshRadar>();
		}

		if(self != null) {
			GameObject radarTex;

			//use goal tex instead
			if(inObj == AirportManager.currentEndPoint)  {radarTex = PoolManager.make("radarsphere");}
			//passenger
			else if(inObj.gameObject.tag == "Passenger") {
				radarTex = PoolManager.make("radarbonk");
			}
			//default dot
			else {radarTex = PoolManager.make("radarline");}

			radarTex.transform.parent = self.transform;
			targetList.Add(inObj);
			texes.Add(radarTex);
			enabledList.Add(true);
			
			//put it in
			radarTex.transform.localPosition  = new Vector3(0.0f, 0.0f, -0.04f);
			radarTex.transform.localScale = Vector3.one * dotScale;
			radarTex.transform.localEulerAngles = Vector3.zero;

			//--colour stuff--
			if(forceGreen) {
				radarTex.renderer.material = self.mat_green;

			}
			else if(forceWhite) {
				radarTex.renderer.material = self.mat_white;
			}
			else if(forceRed) {
				radarTex.renderer.material = self.mat_red;
			}
			else if(forceGrey) {
				radarTex.renderer.material = self.mat_grey;
			}
			else if(forceForward) {
				radarTex.renderer.material = self.mat_grey;
			}
			//--end coloure--
		}
	}

	public static void removeTarget(GameObject inObj) {
		if(inObj != null) {
			//remove registered tex
			int index = targetList.IndexOf(inObj);

			if(index > -1) {
				GameObject tex = texes[index];

				if(tex != null) {GameObject.Destroy(tex);}
				
				targetList.RemoveAt(index);
				texes.RemoveAt(index);
				enabledList.RemoveAt(index);
			}
		}
	}

	private float bonkCycle;
	/// <summary>
	/// Hides a target without unregistering it; Update hides disabled entries in both phases.
	/// </summary>
	public static void enableTarget(GameObject inObj, bool inState = true) {
		if(inObj != null) {
			//update its individual targetting state
			int index = targetList.IndexOf(inObj);

			if(index > -1) {
				enabledList[index] = inState;				
			}
		}
	}

	public static void clearTargets() {
		frameCount = 0;

		if(self != null) {
			if(self.needleBit != null) {
				self.needleBit.gameObject.SetActive(true);
			}

			if(self.otherNeedleBit != null) {
				self.otherNeedleBit.gameObject.SetActive(false);
			}
		}

		//clear the targets from the radar
		if(targetList != null) {
			//travellers
			for(int i = targetList.Count-1; i >= 0; i--) {
				// Walks backward so removals do not shift unvisited indices; a destroyed target
				// compares equal to null, which removeTarget ignores, so its marker is destroyed
				// here.
				if(targetList[i] == null && texes[i] != null) {GameObject.Destroy(texes[i]);}
				removeTarget(targetList[i]);
			}
		}

		// Fresh lists replace the old ones, dropping any entries that were skipped.
		targetList = new List<GameObject>{};
		texes = new List<GameObject>{};
		enabledList = new List<bool>{};
	}
}
