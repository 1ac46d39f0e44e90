using UnityEngine;

/// <summary>
/// The guide arrow: each frame it turns to look at obj, which countPoints sets to the next
/// checkpoint.
/// </summary>
public class ArrowLookAt : MonoBehaviour {

	public GameObject obj;

	void Update () {
		if (obj)
			transform.LookAt(obj.transform);
	}
}
