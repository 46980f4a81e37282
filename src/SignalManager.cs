/*
 * Switches one object between a raised, upright pose and a lowered pose tipped 90 degrees on X,
 * based on GameStatus flags. It consumes signalFallStart and signalResetStart each frame, and
 * plays its sound only when the fall is new.
 */
using UnityEngine;

public class SignalManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.position = new Vector3 (19.2f, -40, 57.6f);
		transform.rotation = Quaternion.Euler (0f, 0f, 0f);
		GetComponent<AudioSource> ().Stop ();
	}
	
	// Update is called once per frame
	void Update () {
		if(GameStatus.signalFallStart){
			transform.position = new Vector3 (19.2f, -45f, 57.6f);
			transform.rotation = Quaternion.Euler (90f, 0f, 0f);
			GameStatus.signalFallStart = false;
			if(!GameStatus.signalHasFallen){
				GetComponent<AudioSource>().Play();
			}
			GameStatus.signalHasFallen = true;
		}
		if(GameStatus.signalResetStart){
			transform.position = new Vector3 (19.2f, -40, 57.6f);
			transform.rotation = Quaternion.Euler (0f, 0f, 0f);
			GameStatus.signalResetStart = false;
		}

	}
}
