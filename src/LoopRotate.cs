/*
 * Starts an endless linear iTween spin on start, picking axis, direction and speed from the
 * object's name.
 */
using UnityEngine;

public class LoopRotate : MonoBehaviour {

//オブジェクトがRotate、回り続ける
    void Start() {
    	// An object named exactly "dest" turns slowly about y; every other object turns backward
    	// about z, far faster.
    	if (this.gameObject.name == "dest") {
        iTween.RotateAdd(this.gameObject,iTween.Hash("y",1080f,"loopType",iTween.LoopType.loop,"speed",8f,"easeType",iTween.EaseType.linear));
        }
        else {
        iTween.RotateAdd(this.gameObject,iTween.Hash("z",-1080f,"loopType",iTween.LoopType.loop,"speed",100f,"easeType",iTween.EaseType.linear));
        }
    }

    void Update() {
    }
}
