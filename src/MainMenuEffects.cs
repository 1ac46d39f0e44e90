/*
 * Animates the main menu and handles its buttons. Start turns vsync off, caps the frame rate at 45
 * and tweens Play, logo and RateUs into place. Escape calls back, which brings MainBox into view,
 * shrinks the other three objects and sets btnPress to block playGame and rateUs. yesfunc quits.
 * nofunc moves MainBox away, restores the scales and then starts the Play pulse in scalebtn.
 */
using UnityEngine;

public class MainMenuEffects : MonoBehaviour {

	bool btnPress;
	void Start () {
		QualitySettings.vSyncCount = 0;
		// targetFrameRate only takes effect while vSyncCount is 0.
		Application.targetFrameRate =45;

		AudioListener.pause = false;
		AudioListener.volume = 1 ;
		
		btnPress =false;

		iTween.MoveTo(GameObject.Find("Play"), iTween.Hash("y",-1.74f, "x",2.57f,"time",2, "islocal" ,true, "delay" ,.5f, "easetype" ,iTween.EaseType.easeOutBack ));
		iTween.ScaleTo(GameObject.Find("logo"), iTween.Hash("x",.8f,"y",.8f,"z",.8f, "time",.9f,"delay" ,.4f,"easetype" ,iTween.EaseType.easeOutBack ));
		// Adds 1080 degrees around z, which is three full turns, while the logo scales up.
		iTween.RotateAdd(GameObject.Find("logo"), iTween.Hash("z",1080, "time",.9f,"delay" ,.4f,"easetype" ,iTween.EaseType.easeOutBack ));

		iTween.MoveTo(GameObject.Find("RateUs"), iTween.Hash("y",-1.74f, "x",-2.57f,"time",2, "islocal" ,true, "delay" ,.75f, "easetype" ,iTween.EaseType.easeOutBack ));
	}

	void Update () {
		Screen.orientation =ScreenOrientation.Landscape;
		// GetKey is true on every frame the key is held, so back restarts its tweens on each of
		// those frames.
		if(Input.GetKey(KeyCode.Escape))
			back();
		
	}
	void playGame(){
			if(!btnPress){
			Application.LoadLevel(1);
			}
	}
	
	void back(){
				iTween.MoveTo(GameObject.Find("MainBox"), iTween.Hash("y",0, "islocal" ,true,"time",1, "delay" ,.5f, "easetype" ,iTween.EaseType.easeOutBack ));
				// Blocks playGame and rateUs until nofunc clears it.
				btnPress =true;
					iTween.ScaleTo(GameObject.Find("Play"), iTween.Hash("x",0,"y",0, "time",.1f, "delay" ,.5f, "easetype" ,iTween.EaseType.linear ));
					iTween.ScaleTo(GameObject.Find("logo"), iTween.Hash("x",0,"y",0, "time",.1f, "delay" ,.5f, "easetype" ,iTween.EaseType.linear ));
					iTween.ScaleTo(GameObject.Find("RateUs"), iTween.Hash("x",0,"y",0, "time",.1f, "delay" ,.5f, "easetype" ,iTween.EaseType.linear ));

	}
	void yesfunc(){
		Application.Quit();
	}
	void nofunc(){
				btnPress =false;

				// Unlike the move in back, this one is not local, so y 15 is a world position.
				iTween.MoveTo(GameObject.Find("MainBox"), iTween.Hash("y", 15 , "time", 1,"delay",.5f, "easetype" ,iTween.EaseType.linear ));

					// Only the Play tween has a callback; when it finishes, scalebtn starts the
					// pulse.
					iTween.ScaleTo(GameObject.Find("Play"), iTween.Hash("x",1,"y",1 ,"time",.1f,"delay", 1,"easetype", iTween.EaseType.linear, "oncomplete","scalebtn","oncompletetarget",gameObject));
					iTween.ScaleTo(GameObject.Find("logo"), iTween.Hash("x",.8f,"y",.8f ,"time",.1f,"delay", 1,"easetype", iTween.EaseType.linear));
					iTween.ScaleTo(GameObject.Find("RateUs"), iTween.Hash("x",1,"y",1 ,"time",.1f,"delay", 1,"easetype", iTween.EaseType.linear));


	}

	void scalebtn(){
					// Loops in ping-pong between the scale of 1 set in nofunc and 1.1.
					iTween.ScaleTo(GameObject.Find("Play"), iTween.Hash("x" ,1.1f,"y", 1.1f,"time",.5f,"easetype" ,iTween.EaseType.easeOutElastic,"loopType", iTween.LoopType.pingPong));
			}
	void rateUs(){
			if(!btnPress)
			TsAdsManager.RateUs();
	}
}
