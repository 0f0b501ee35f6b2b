/*
 * Destroys its own GameObject at start once LevelManager.numPlays exceeds 2 and the tutorial is
 * finished.
 */
using UnityEngine;

public class NumPlaysConditional : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        if( LevelManager.numPlays > 2 && LevelManager.hasFinishedTutorial )
            Destroy( transform.gameObject );
	}
}
