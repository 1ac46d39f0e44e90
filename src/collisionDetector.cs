/*
 * Ends a run when something enters this object's trigger. A Player arriving after GameManager
 * reports all checkpoints passed wins, and any other first entry crashes the run through
 * trackGameObjects.GameOver. A win goes through levelCompFunc, which freezes the race, may advance
 * the saved Level and after five seconds calls LevelCompBox. LevelCompBox slides in a result
 * panel, and when that tween completes, hideLevelCompBox shows an ad and sets Time.timeScale to 0.
 * showStars grades the finish time into one of three star objects.
 */
using UnityEngine;
using System.Collections;

using SWS;

public class collisionDetector : MonoBehaviour {

    bool once;
    public bool gameWin;
    bool oneTime;
    public GameObject track;
    public GameObject rcccam;
    public GameObject PumpAnim;
    Vector3 pPos;
    Vector3 pRot;
    trackGameObjects MainScript;
    public GameObject[] stars;
    public GameObject reporter;
    public GameObject[] levelHurdle;
    GameObject bnda;
    int nextlevel;
	// Use this for initialization
	void Start ()
    {
        MainScript = GameObject.Find("Track").GetComponent<trackGameObjects>();
        pRot = pPos = Vector3.zero;    
        once = true;
        gameWin = false;
        oneTime = false;
    }
	
	// Update is called once per frame
    void Update()
    {

       
    }
	

    public void OnTriggerEnter(Collider other)
    {
        // oneTime latches after the first entry of any kind, so only that first contact decides
        // between win and loss.
        if (!oneTime)
       {
        if (other.gameObject.tag == "Player" && GameManager.Instance.allCheckPoints) {
            if (once) {
               
                levelCompFunc();
                // Making the player's rigidbody kinematic stops physics from moving the vehicle
                // once the level is won.
                other.gameObject.GetComponentInParent<Rigidbody>().isKinematic = true;
            }
            print(PlayerPrefs.GetInt("Level"));
            
          
        }
        else 
        {
           print("GAmeOver");
           GameObject.Find("Track").GetComponent<trackGameObjects>().crashed = true;
            Handheld.Vibrate();
            GameObject.Find("Track").GetComponent<trackGameObjects>().GameOver();
       
}
        oneTime = true;
        // An Enemy entering also takes the game-over branch above, and the spline movement on its
        // root is stopped as well.
        if (other.gameObject.tag == "Enemy")
        {
            other.transform.root.gameObject.GetComponent<splineMove>().Stop();
        }
       }
       
    }

    public void levelCompFunc()
    {
        // Skipped after a game over, so a run cannot end both ways, and gameWin stays false in
        // that case.
        if (!track.GetComponent<trackGameObjects>().gameOver)
        {
            gameWin = true;
        MainScript.enemyAI.GetComponent<splineMove>().Pause(0);
        AudioListener.pause = true;
        GameManager.Instance.parkCounter = 0;
        track.GetComponent<trackGameObjects>().starttime = false;
        track.GetComponent<trackGameObjects>().hideControls();
        iTween.MoveTo(GameObject.Find("Timer"), iTween.Hash("y", 20f, "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(GameObject.Find("pause"), iTween.Hash("y", 20f, "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.linear));
        // Level only advances when the level just played equals the saved Level, so replays unlock
        // nothing. For example, Level 3 becomes 4 after playing level 3 but stays 3 after playing
        // level 2. It stops at 8, because 7 is the last value that gets incremented.
        if (PlayerPrefs.GetInt("levelCondiotions") == PlayerPrefs.GetInt("Level") && PlayerPrefs.GetInt("Level") <= 7)
        {
            PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
            
        }
        transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        // The activated child stays on screen for five seconds before the result panel arrives.
        Invoke("LevelCompBox", 5.0f);
     
            
        }
      
    }


    IEnumerator showAnim() {
        iTween.MoveTo(GameObject.Find("pause"), iTween.Hash("y", 15f, "time", 1.0f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(GameObject.Find("Timer"), iTween.Hash("y", 15f, "time", 1.0f, "easetype", iTween.EaseType.linear));
        // Parks PakingPoint at a fixed pose and starts the track fade; the two-second wait only
        // delays the end of the coroutine.
        moveParkingPoint("PakingPoint", new Vector3(525.9f, -70, 829.2f), new Vector3(90, 170.02f, 0));
        MainScript.tranparancy = 0;
        MainScript.tranparancy1 = 1;
        StartCoroutine(MainScript.fadeOut());
        yield return new WaitForSeconds(2);
    }


    void levelDone() {
        bnda.GetComponent<Animation>().Stop();
        LevelCompBox();
    }

    void LevelCompBox() {
        iTween.MoveTo(GameObject.Find("pause"), iTween.Hash("y", 15f, "time", 1.0f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(GameObject.Find("Timer"), iTween.Hash("y", 15f, "time", 1.0f, "easetype", iTween.EaseType.linear));
        // levelCondiotions 1 to 7 get the LevelComplete panel and any other value gets Congrats;
        // both tweens call hideLevelCompBox when they finish.
        if (PlayerPrefs.GetInt("levelCondiotions") >= 1 && PlayerPrefs.GetInt("levelCondiotions") <= 7)
        {
            iTween.MoveTo(GameObject.Find("LevelComplete"), iTween.Hash("y", 0f, "time", 1.0f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "hideLevelCompBox", "oncompletetarget", gameObject));

        }
        else
        {

            iTween.MoveTo(GameObject.Find("Congrats"), iTween.Hash("y", 0f, "time", 1.0f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "hideLevelCompBox", "oncompletetarget", gameObject));
        }
    
    }

    void hideLevelCompBox()
    {
        track.GetComponent<trackGameObjects>().hideControls();
        AudioListener.pause = true;
        TsAdsManager.ShowChartboost();
        // Set last, once the panel tween has finished, since a zero time scale halts time-driven
        // movement.
        Time.timeScale = 0;

    }


    IEnumerator showStars() {
        yield return new WaitForSeconds(0.5f);
        // Splits the level time into thirds. For example, leveTime 90 gives 30, so Timer 20 lights
        // stars[0], 45 lights stars[1] and 70 lights stars[2]. A Timer of exactly 30 or 60 matches
        // no branch.
        float timeModule = GameManager.Instance.leveTime / 3;
        if (MainScript.Timer < timeModule)
        {
            stars[0].SetActive(true);
        }
        else if (MainScript.Timer > timeModule && MainScript.Timer < timeModule * 2)
        {
            
            stars[1].SetActive(true);
        }
        else if (MainScript.Timer > timeModule * 2)
        {
            stars[2].SetActive(true);
        }
    
    
    
    }

    void moveParkingPoint(string name,Vector3 pos, Vector3 rot) {
        // Sets local, not world, position and rotation, so the values are relative to the named
        // object's parent.
        GameObject.Find(name).transform.localPosition = new Vector3(pos.x,pos.y,pos.z);
        GameObject.Find(name).transform.localEulerAngles = new Vector3(rot.x, rot.y, rot.z);
    }
}
