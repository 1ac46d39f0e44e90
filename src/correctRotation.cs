using UnityEngine;

/// <summary>
/// Sits on the rival's root and keeps the vehicle upright each frame: x and z angles go to 0,
/// the heading is kept. tankRot stops it before tilting or flipping the vehicle.
/// </summary>
public class correctRotation : MonoBehaviour {

	public bool stopRotaiton;

	void Update () {
		if (!stopRotaiton)
			transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
	}
}
