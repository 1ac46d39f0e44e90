/*
 * Reacts to objects tagged Enemy entering this trigger. It disables the correctRotation component
 * on the entering object's root, sets a GameManager flag and fixes the root's angles. The
 * collider's object name decides which case applies.
 */
using UnityEngine;

public class tankRot : MonoBehaviour {
	bool one;
	GameObject temp;
	GameObject temp2;

	void Start () {
		} 
	
	void OnTriggerEnter(Collider other){

		if(other.gameObject.tag == "Enemy"){

						if(other.gameObject.name == "Car_Monster_group")
								{
										GameManager.Instance.useRot = true;
										temp2 = other.transform.root.gameObject;
			other.transform.root.gameObject.GetComponent<correctRotation>().enabled = false;
										// Keeps the root's x angle but fixes y at 90 and z at 180.
										other.transform.root.gameObject.transform.eulerAngles = new Vector3(other.transform.root.gameObject.transform.eulerAngles.x,90, 180);
										temp = other.transform.root.gameObject;
								}
		
						if(other.gameObject.name == "Model_Misc_Tank2")
								{

										GameManager.Instance.TankRot = true;
			// Sets stopRotaiton before disabling the component. The tank then keeps its y angle,
			// with z tilted to -29.
			other.transform.root.gameObject.GetComponent<correctRotation>().stopRotaiton = true;
			other.transform.root.gameObject.GetComponent<correctRotation>().enabled = false;
										other.transform.root.gameObject.transform.eulerAngles = new Vector3(0f, other.transform.root.gameObject.transform.eulerAngles.y, -29f);
								}
		}
	}
	
	void Update () {
			}
}
