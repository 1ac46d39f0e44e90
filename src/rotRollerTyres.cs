using UnityEngine;

/// <summary>
/// Spins a roller about its local X each frame while enabled; trackGameObjects turns these off for
/// the countdown and on again at the start.
/// </summary>
public class rotRollerTyres : MonoBehaviour {

	void Update () {
		transform.Rotate(Time.deltaTime * 20 * 20, 0, 0);
	}
}
