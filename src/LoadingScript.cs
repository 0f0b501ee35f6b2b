using UnityEngine;
using System.Collections;

/// <summary>
/// Start loads scene index 1 synchronously, replacing this scene.
/// </summary>
public class LoadingScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		//actually load the game (it's no just a shell)
     	Application.LoadLevel(1);
    }

	bool calledLoad = false;

    int frameCount = 0;

    AsyncOperation async = null; // When assigned, load is in progress.
    IEnumerator asyncLoad() {		
    	async = Application.LoadLevelAdditiveAsync(1);
		Debug.Log("Async Progress: Complete.");
    	yield return async;
	}
}
