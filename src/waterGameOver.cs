/*
 * Ends the game when any collider enters this trigger: marks the track's trackGameObjects as
 * crashed, vibrates the device, calls its GameOver and puts time back to normal speed.
 */
using UnityEngine;

public class waterGameOver : MonoBehaviour {
	private trackGameObjects mainScript;
	// Use this for initialization
	void Start () {
		mainScript = FindObjectOfType<trackGameObjects>();
	}
	void OnTriggerEnter(Collider other){
		// Later triggers after a crash are ignored while the game is unpaused.
		if (!mainScript.crashed && !mainScript.pause) {
			GameObject.Find ("Track").GetComponent<trackGameObjects> ().crashed = true;
			Handheld.Vibrate ();
			GameObject.Find ("Track").GetComponent<trackGameObjects>().GameOver();
			Time.timeScale = 1f;		
		} else if(mainScript.pause){
			Time.timeScale = 1f;
			iTween.MoveTo (GameObject.Find("Resume"), iTween.Hash("y", 20f, "time", 1f, "easetype", iTween.EaseType.linear));
			GameObject.Find ("Track").GetComponent<trackGameObjects> ().crashed = true;
			Handheld.Vibrate ();
			GameObject.Find ("Track").GetComponent<trackGameObjects>().GameOver();
		}
	}
	// Update is called once per frame
	void Update () {

	}
}
