/*
 * Drives a three-slot vehicle picker. Start reads from PlayerPrefs how many slots are unlocked
 * (busSelection) and the last choice (busConditions), hides that many lock overlays and places
 * busCam at the matching z in zPos. leftBtnFunc and rightBtnFunc step rightCounter, tween the
 * camera to that slot and switch the arrow buttons on or off at the ends of the row, with
 * btnLCheck and btnRCheck tracking which arrow is off. showOkBtn and level accept a slot only when
 * rightCounter is below the unlocked count, and level saves it and loads scene 2. Escape returns
 * to scene 0 and sets btnPress, which blocks level.
 */
using UnityEngine;

public class busSelection : MonoBehaviour {

    public GameObject[] locks;

    int rightCounter;
    bool ok;
    public GameObject okBtn;
    bool btnPress;
    bool btnRCheck;
    bool btnLCheck;
    /// <summary>
    /// Camera z for each picker slot, indexed directly by rightCounter, so slot 0 is -146 and slot
    /// 2 is -173.
    /// </summary>
    float[] zPos = new float[]{-146,-159,-173};
	void Start () {
        AudioListener.pause = false;
        AudioListener.volume = 1;
        ok = false;
        // GetInt yields 0 for a missing key, so a first run unlocks one vehicle and selects the
        // first slot.
        if (PlayerPrefs.GetInt("busSelection")==0)
        {
            PlayerPrefs.SetInt("busSelection", 1);
            PlayerPrefs.SetInt("busConditions", 1);
        }
        // Hides locks[0] up to locks[busSelection-1]; with busSelection 2, locks[0] and locks[1]
        // go inactive, so locks needs at least that many entries.
        for (int i = 0; i < PlayerPrefs.GetInt("busSelection"); i++)
        {
            locks[i].SetActive(false);
           
        }
        if (PlayerPrefs.GetInt("busSelection")>=1 && PlayerPrefs.GetInt("busSelection")<=3) {
            // busConditions holds the last choice as a 1-based index (see level()). The picker opens
            // on it, and at either end of the row the arrow pointing past it is disabled.
            rightCounter = PlayerPrefs.GetInt("busConditions") - 1;
            Transform cam = GameObject.Find("busCam").transform;
            cam.localPosition = new Vector3(cam.localPosition.x, cam.localPosition.y, zPos[rightCounter]);
            if (PlayerPrefs.GetInt("busConditions") == 3)
            {

                GameObject.Find("rightBtn").GetComponent<tk2dButton>().enabled = false;
                btnRCheck = true;
                print("third");
            }
            else if (PlayerPrefs.GetInt("busConditions") == 1)
            {
                GameObject.Find("leftBtn").GetComponent<tk2dButton>().enabled = false;
                btnLCheck = true;
                print("sec");
            }
        }
       btnPress = false;
    }

    void moveCars() {
    }
	
    void leftBtnFunc() {
        // btnLCheck is set whenever the left arrow is switched off, so a call made while it is off
        // only refreshes the OK button.
        if (rightCounter>=0 && !btnLCheck ) {
            rightCounter--;

            print("left" + rightCounter);
            iTween.MoveTo(GameObject.Find("busCam"), iTween.Hash("z", zPos[rightCounter], "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "moveCars", "oncompletetarget", gameObject));
            // Example: from slot 1 the counter drops to 0, the camera heads to -146, the left
            // arrow is switched off and the right one back on.
            if (rightCounter==0)
            {
                GameObject.Find("leftBtn").GetComponent<tk2dButton>().enabled = false;
                btnLCheck = true;
            }
            if (rightCounter<2)
            {
              GameObject.Find("rightBtn").GetComponent<tk2dButton>().enabled = true;
              btnRCheck = false;
            }
        }
        showOkBtn();
    }
    void rightBtnFunc() {
        if (rightCounter<3 && !btnRCheck)
        {
           
            rightCounter++;
            print("right" + rightCounter);
            iTween.MoveTo(GameObject.Find("busCam"), iTween.Hash("z", zPos[rightCounter], "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "moveCars", "oncompletetarget", gameObject));

            if (rightCounter == 2)
            {
                GameObject.Find("rightBtn").GetComponent<tk2dButton>().enabled = false;
                btnRCheck = true;
            }
            if (rightCounter>0)
            {
                GameObject.Find("leftBtn").GetComponent<tk2dButton>().enabled = true;
                btnLCheck = false;
            } 
        }
        showOkBtn();
    }
    void moveBack() {
        Application.LoadLevel(0);
    }

    // Update is called once per frame
    void Update() {

        // Reapplied every frame, so the screen stays in landscape right.
        Screen.orientation = ScreenOrientation.LandscapeRight;
        if (Input.GetKey(KeyCode.Escape) )
        { moveBack(); 
        // btnPress then blocks level, so an OK press after Escape cannot also load scene 2.
        btnPress=true;
        }
	}

    void showOkBtn() {
        // Slots below the unlocked count can be chosen; with busSelection 2, slots 0 and 1 show OK
        // and slot 2 hides it.
        if (rightCounter<PlayerPrefs.GetInt("busSelection"))
        {
            okBtn.SetActive(true);
        }
        else
        {
            okBtn.SetActive(false);
        }
    
    }

    void level() {
        if (!btnPress && rightCounter < PlayerPrefs.GetInt("busSelection"))
        {
            // Stored 1-based, so slot 0 is saved as 1; Start subtracts 1 when it reads the value
            // back.
            PlayerPrefs.SetInt("busConditions", (rightCounter+1));
            Application.LoadLevel(2);
        }
    }
}
