/*
 * Start, Update and the collision handler are all empty.
 */
using UnityEngine;

public class speedController : MonoBehaviour {

	void Start () {
	}

	void OnCollisionEnter(Collision other){

	}
	
	void Update () {
	}
}
