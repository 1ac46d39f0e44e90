/*
 * Runs one race scene. It reads the level number stored under the PlayerPrefs key
 * "levelCondiotions" and uses it to pick the level object, the enemy's spline path and speed, and
 * which player vehicle the follow camera tracks. A timed intro coroutine then releases the enemy
 * and shows the driving controls. changeVehicles swaps the active player model and its control
 * canvas, carrying over position, rotation and speed; hideControls records the visible canvas in
 * the is_*CanvasEnable flags so showBtns can restore it. The pause, game-over, replay, next-level
 * and menu handlers drive Time.timeScale, AudioListener.pause and iTween slides of UI objects
 * found by name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class trackGameObjects : MonoBehaviour {

	[HideInInspector]
	public float Timer;

	string niceTime;
	/// <summary>
	/// True while the race clock should run. hideMission and nofunc set it; Start, fadeOut and
	/// GameOver clear it.
	/// </summary>
	[HideInInspector]
	public bool starttime;
	/// <summary>
	/// Set by pausetime and cleared by resumefunc and GameOver. waitforPause reads it to decide
	/// whether to freeze time.
	/// </summary>
	[HideInInspector]
	public bool pause;
	[HideInInspector]
	public bool replay;
	[HideInInspector]
	public bool startgame;
	public Text Score;
	static Dictionary<string,int > jq;
	/// <summary>
	/// One entry per level; Start activates entry levelCondiotions - 1, so level 1 uses index 0.
	/// </summary>
	public GameObject[] levelB;
	public GameObject[] Controlls;
	/// <summary>
	/// Read by GameOver, pausetime, resumefunc and moveControlls to block resuming and to choose
	/// which end panel slides in; nothing in this class sets it.
	/// </summary>
	[HideInInspector]
	public bool timeOver;
	[HideInInspector]
	public bool crashed;
	[HideInInspector]
	public float tranparancy;
	[HideInInspector]
	public float tranparancy1=1;
	public GameObject fadeImg;
	public tk2dTextMesh timetxt;
	[HideInInspector]
	public bool gameOver;
	public GameObject rccCam;
	public GameObject bus;
	public Collider col;

	int currntpoints;


	/// <summary>
	/// Latches so each checkpoint-complete flag moves "PakingPoint" only once, instead of calling
	/// GameObject.Find every frame.
	/// </summary>
	bool once;
	bool once1;
	public GameObject camBtn;
	public GameObject respawnBtn;
	public string[] vehiclesNames;
	/// <summary>
	/// Indexed by vehicle type in changeVehicles: 0 Bike, 1 QuadBike, 2 Tank, 3 Plane, 4
	/// Helicopter, 5 Truck. Start uses only 0 and 1.
	/// </summary>
	public GameObject[] playersModels;


	public GameObject rccCanvas;
	public int levelNumber;
	public GameObject dust;
	public GameObject planeThrotle;
	/// <summary>
	/// When switching to the Bike, the renderers of the original tyres are re-enabled and the
	/// floating tyre objects are deactivated.
	/// </summary>
	public GameObject[] originalBikeTyres;
	public GameObject[] floatingBikeTyres;
	public GameObject[] enemyOriginalBikeTyres;
	public GameObject[] enemyFloatingBikeTyres;

	public GameObject enemyAI;
	public GameObject startCountObj;

    public GameObject[] raceAnimations;
    /// <summary>
    /// Indexed like levelB by levelCondiotions - 1 and handed to the enemy's splineMove in Start.
    /// </summary>
    public SWS.PathManager[] enemyAIPath;

	//Games Specific

	private float[,] cameraSetting = new float[,] {
		{ 6f,2.46f}, //Bus
		{ 6.4f,2.46f},//bike
		{ 5.6f,2.27f},//Quad bike
		{ 5f,3f},//Truck
		{ 5f,3f},//Helicopter
		{ 5.56f,2.57f},
	};
	/// <summary>
	/// Remember which control layout belongs to the current vehicle. showBtns checks them in the
	/// order Rcc, Plane, HeliCop, Truck and restores only the first true one.
	/// </summary>
	public bool is_RccCanvasEnable;
	public bool is_TruckCanvasEnable;
	public bool is_PlaneCanvasEnable;
	public bool is_HeliCopCanvasEnable;

	/// <summary>
	/// Index 0 is the plane layout, 1 the helicopter layout (its child 3 is toggled separately),
	/// and 2 the truck layout.
	/// </summary>
	public GameObject[] canvases;
	/// <summary>
	/// Cached by startRace so that the same set of tyre scripts it disabled is the set it
	/// re-enables.
	/// </summary>
	rotRollerTyres[] scripts;
	/// <summary>
	/// Limits the ad call in stopControlls to once per scene load.
	/// </summary>
	bool onceTimeAd;

	/// <summary>
	/// Cooldown latch for changeBusPos. stopPos clears it 2 seconds later.
	/// </summary>
	bool changeBikePos;
	public GameObject bikeReposeButton;
	/// <summary>
	/// Adjusts the enemy spline before Start assigns its path. Levels above 6 get setLoopType.
	/// Speed becomes 7 for level 1, 10 for level 7 and 12 for level 8; any other level keeps the
	/// speed set on the component. Level 8, for example, gets both setLoopType and speed 12.
	/// </summary>
	void Awake(){

		GameManager.Instance.useRot = false;
		GameManager.Instance.TankRot = false;
		GameManager.Instance.changeSpeed = true;
        // Throws a NullReferenceException if no active object named "bgSound" with an AudioSource
        // is in the scene.
        GameObject.Find("bgSound").GetComponent<AudioSource>().volume = .5f;
        if (PlayerPrefs.GetInt("levelCondiotions") > 6){
			enemyAI.GetComponent<SWS.splineMove> ().setLoopType ();
		}
        if (PlayerPrefs.GetInt("levelCondiotions") == 7)
        {
			enemyAI.GetComponent<SWS.splineMove> ().speed = 10;
		}
        if (PlayerPrefs.GetInt("levelCondiotions") == 8)
        {
			
			enemyAI.GetComponent<SWS.splineMove> ().speed = 12;
		}
        if (PlayerPrefs.GetInt("levelCondiotions") == 1)
        {
            enemyAI.GetComponent<SWS.splineMove>().speed = 7;
        }
	}

	/// <summary>
	/// Resets the shared GameManager race state (checkpoint counters, completion flags, nextLevel)
	/// so values from a previous run do not carry over. Audio stays paused through the intro until
	/// hideMission.
	/// </summary>
	void Start ()
	{
		onceTimeAd=false;
		changeBikePos = false;
		GameManager.Instance.firstTime = true;
		is_RccCanvasEnable = is_TruckCanvasEnable = is_PlaneCanvasEnable = is_HeliCopCanvasEnable = false;
		once1 = false;
		currntpoints = 0;

		// The stored level must be at least 1 and within the length of both arrays. Level 3, for
		// example, activates levelB[2] and uses enemyAIPath[2].
		levelB [PlayerPrefs.GetInt ("levelCondiotions") - 1].SetActive (true);
		enemyAI.GetComponent<SWS.splineMove> ().SetPath (enemyAIPath[PlayerPrefs.GetInt("levelCondiotions")-1]);
		once = false;
		startgame = false;
		timetxt.text = "00:00";
		GameManager.Instance.firstChild = false;
		GameManager.Instance.nextLevel = false;
		GameManager.Instance.checkPointCounter = 0;
		GameManager.Instance.allCheckPoints = false;
		GameManager.Instance.enemy_CheckPoint_Counter = 0;
		GameManager.Instance.enemy_ALL_CheckPoints_Cleared = false;
		gameOver = false;
		replay = false;
		AudioListener.pause = true;
		starttime = pause = false;
		raceAnimations [0].SetActive (true);
        // Levels 4, 5 and 8 drive playersModels[0], use camera row 0 and show enemy child 1.
        // Levels 1–3, 6 and 7 use playersModels[1], row 1 and enemy child 0. Each row holds
        // distance then height, so row 1 gives distance 6.4 and height 2.46. A level with no case
        // leaves every player model inactive.
        switch (PlayerPrefs.GetInt("levelCondiotions"))
        {
			case 1:
				//1st Level
				playersModels [1].SetActive (true);
				rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().target = playersModels [1].transform;
				rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().distance = cameraSetting [1, 0];
				rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().height = cameraSetting [1, 1];
				enemyAI.transform.GetChild (0).gameObject.SetActive (true);
				print ("FirstLevel");
				break;


			case 2:
			//2nd Level
				print ("SecondLevel");
				playersModels [1].SetActive (true);
				rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().target = playersModels [1].transform;
				rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().distance = cameraSetting [1, 0];
				rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().height = cameraSetting [1, 1];
				enemyAI.transform.GetChild (0).gameObject.SetActive (true);
				break;



			case 3:
			//3rd Level
				print ("thirdLevel");
				playersModels [1].SetActive (true);
				rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().target = playersModels [1].transform;
				rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().distance = cameraSetting [1, 0];
				rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().height = cameraSetting [1, 1];
				enemyAI.transform.GetChild (0).gameObject.SetActive (true);
				break;


			case 4:
			//4th Level
				print ("forthLevel");
				playersModels [0].SetActive (true);
				rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().target = playersModels [0].transform;
				rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().distance = cameraSetting [0, 0];
				rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().height = cameraSetting [0, 1];
				enemyAI.transform.GetChild (1).gameObject.SetActive (true);
				break;


			case 5:
			//5th Level
				print ("fifthLevel");
				playersModels [0].SetActive (true);
				rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().target = playersModels [0].transform;
				rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().distance = cameraSetting [0, 0];
				rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().height = cameraSetting [0, 1];
				enemyAI.transform.GetChild (1).gameObject.SetActive (true);
				enemyAI.GetComponent<SWS.splineMove> ().setLoopType ();
				break;


			case 6:
			//SixthLevel Level
				print ("SixthLevel");
				playersModels [1].SetActive (true);
				rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().target = playersModels [1].transform;
				rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().distance = cameraSetting [1, 0];
				rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().height = cameraSetting [1, 1];
				enemyAI.transform.GetChild (0).gameObject.SetActive (true);
				enemyAI.GetComponent<SWS.splineMove> ().setLoopType ();
				break;

			case 7:
			//SeventhLevel Level
				print ("SeventhLevel");
				playersModels [1].SetActive (true);
				rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().target = playersModels [1].transform;
				rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().distance = cameraSetting [1, 0];
				rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().height = cameraSetting [1, 1];
				enemyAI.transform.GetChild (0).gameObject.SetActive (true);
				enemyAI.GetComponent<SWS.splineMove> ().setLoopType ();
				break;

			case 8:
			//EigthLevel Level
				print ("EigthLevel");
				playersModels [0].SetActive (true);
				rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().target = playersModels [0].transform;
				rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().distance = cameraSetting [0, 0];
				rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().height = cameraSetting [0, 1];
				enemyAI.transform.GetChild (1).gameObject.SetActive (true);
				enemyAI.GetComponent<SWS.splineMove> ().setLoopType ();
				break;


		}
		// The coroutine uses WaitForSeconds on scaled time; the scene-loading handlers set
		// Time.timeScale to 1 first, so it does not stall.
		StartCoroutine (startRace ());
		 TsAdsManager.HideAdmob();
		 TsAdsManager.InitializeAdmobInterstitial();
	}

	/// <summary>
	/// Intro timeline: after 0.1 s the enemy is paused and tyre rotation is stopped, at 2.9 s the
	/// countdown object appears, and at 6.9 s the tyres restart, the controls and camera come on
	/// and the enemy resumes.
	/// </summary>
	IEnumerator startRace(){
		
		yield return new WaitForSeconds (0.1f);
		enemyAI.GetComponent<SWS.splineMove> ().Pause (0);

		// FindObjectsOfType returns only active objects, so tyre scripts on vehicles activated
		// later are not affected here.
		scripts = FindObjectsOfType(typeof(rotRollerTyres)) as rotRollerTyres[];
		foreach (rotRollerTyres script in scripts)
		{
			script.enabled = false;
		}
		yield return new WaitForSeconds (2.8f);
		startCountObj.SetActive (true);
		yield return new WaitForSeconds (4);
		foreach (rotRollerTyres script in scripts)
		{
			script.enabled = true;
		}
		// hideMission sets Time.timeScale to 1, applies the sound setting, starts the clock and
		// schedules the controls to appear.
		hideMission ();
		rccCanvas.SetActive (true);
		startCountObj.SetActive (false);
		raceAnimations [0].SetActive (false);
		rccCam.SetActive (true);
		// The spline component is enabled before Resume so that the resumed movement actually
		// updates.
		enemyAI.GetComponent<SWS.splineMove> ().enabled = true;


		enemyAI.GetComponent<SWS.splineMove> ().Resume ();
       


	}
	/// <summary>
	/// Public switches for the enemy's correctRotation component.
	/// </summary>
	public void disableRotation()
	{
		enemyAI.GetComponent<correctRotation> ().enabled = false;
	}
	public void enableRotation()
	{
		enemyAI.GetComponent<correctRotation> ().enabled = true;

	}
	/// <summary>
	/// Lifts playersModels[0] 3 units along its parent's up axis and clears pitch and roll while
	/// keeping heading, so (35, 90, 20) becomes (0, 90, 0). Further calls are ignored until stopPos
	/// runs.
	/// </summary>
	public void changeBusPos()
	{
		if (!changeBikePos) {
			changeBikePos = true;
			playersModels [0].transform.localPosition = new Vector3 (playersModels [0].transform.localPosition.x, playersModels [0].transform.localPosition.y+3, playersModels [0].transform.localPosition.z);
			playersModels [0].transform.eulerAngles = new Vector3 (0, playersModels [0].transform.eulerAngles.y, 0);
			Invoke ("stopPos", 2);
		}

	}
	void stopPos()
	{
		changeBikePos = false;
	}
	/// <summary>
	/// Replaces the active player vehicle. All models, the camera and the canvas are hidden first,
	/// then the named case turns on one model and its controls, places it at the old pose and gives
	/// it velocity forwardDir times the old speed. For vehicleSpeed (3,0,4) and forwardDir (0,0,1)
	/// the velocity is (0,0,5). An unrecognised name leaves every vehicle, the camera and the
	/// canvas off.
	/// </summary>
	public void changeVehicles(string vehicleName,Vector3 oldGariPos,Vector3 oldGariRot,Vector3 forwardDir,Vector3 vehicleSpeed,string pointName){ 
		// This call must come first because it also switches rccCam and rccCanvas off; each case
		// switches back on only what its vehicle needs.
		setAllVehiclesHide ();
		is_RccCanvasEnable = is_TruckCanvasEnable = is_PlaneCanvasEnable = is_HeliCopCanvasEnable = false;
		dust.SetActive (true);
		switch (vehicleName) {
		case "Bike":
			is_RccCanvasEnable = true;
			is_HeliCopCanvasEnable = false;
			is_PlaneCanvasEnable = false;
			is_TruckCanvasEnable = false;
			rccCanvas.SetActive (true);
			bikeReposeButton.SetActive (true);

			//Write which layout u want to enable at this position in the canvses array
			canvases [0].SetActive (false);
			canvases [1].SetActive (false);
			// This child of the helicopter canvas is handled on its own and is shown only in the
			// Helicopter case.
			canvases [1].transform.GetChild (3).gameObject.SetActive (false);
			canvases [2].SetActive (false);
			playersModels [0].SetActive (true);
			playersModels [0].transform.position = oldGariPos;
			playersModels [0].transform.eulerAngles = oldGariRot;
			foreach (GameObject originalTyre in originalBikeTyres) {
				originalTyre.GetComponent<MeshRenderer> ().enabled = true;
			}
			foreach (GameObject floatingTyre in floatingBikeTyres) {
				floatingTyre.SetActive (false);
			}
			rccCanvas.SetActive (true);
			rccCam.SetActive (true);
			rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().target = playersModels [0].transform;
			rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().distance = cameraSetting [0, 0];
			rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().height = cameraSetting [0, 1];
	


			// The speed comes from the magnitude of vehicleSpeed and the direction from
			// forwardDir, so a forwardDir that is not unit length scales the resulting speed.
			playersModels [0].GetComponent<Rigidbody> ().velocity = forwardDir * vehicleSpeed.magnitude;
			playersModels [0].GetComponent<BikeControl> ().currentGear = 1;
			// The upward push uses the default ForceMode.Force and is applied once, at the moment
			// of the swap.
			playersModels [0].GetComponent<Rigidbody> ().AddForce (new Vector3 (0, 1, 0) * 1000);
			break;
		case "QuadBike":
			is_RccCanvasEnable = true;
			is_HeliCopCanvasEnable = false;
			is_PlaneCanvasEnable = false;
			is_TruckCanvasEnable = false;
			playersModels [1].SetActive (true);
			bikeReposeButton.SetActive (false);

			rccCanvas.SetActive (true);
			//Write which layout u want to enable at this position in the canvses array
			canvases [0].SetActive (false);
			canvases [1].SetActive (false);
			canvases [1].transform.GetChild (3).gameObject.SetActive (false);
			canvases [2].SetActive (false);
			playersModels [1].transform.position = oldGariPos;
			playersModels [1].transform.eulerAngles = oldGariRot;
			rccCanvas.SetActive (true);
			rccCam.SetActive (true);
			rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().target = playersModels [1].transform;
			rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().distance = cameraSetting [1, 0];
			rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().height = cameraSetting [1, 1];

			playersModels [1].GetComponent<Rigidbody> ().velocity = forwardDir * vehicleSpeed.magnitude;
			playersModels [1].GetComponent<Rigidbody> ().AddForce (new Vector3 (0, 1, 0) * 1000);
			break;
		case "Tank":
			is_RccCanvasEnable = true;
			is_HeliCopCanvasEnable = false;
			bikeReposeButton.SetActive (false);

			is_PlaneCanvasEnable = false;
			is_TruckCanvasEnable = false;
			rccCanvas.SetActive (true);
			//Write which layout u want to enable at this position in the canvses array
			canvases [0].SetActive (false);
			canvases [1].SetActive (false);
			canvases [1].transform.GetChild (3).gameObject.SetActive (false);
			canvases [2].SetActive (false);
			playersModels [2].SetActive (true);
			playersModels [2].transform.position = oldGariPos;
            playersModels [2].transform.eulerAngles = oldGariRot;

			rccCanvas.SetActive (true);
			rccCam.SetActive (true);
			rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().target = playersModels [2].transform;
			rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().distance = cameraSetting [2, 0];
			rccCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().height = cameraSetting [2, 1];

			playersModels [2].GetComponent<Rigidbody> ().velocity = forwardDir * vehicleSpeed.magnitude;
			playersModels [2].GetComponent<Rigidbody> ().AddForce (new Vector3 (0, 1, 0) * 1000);
			break;
		case "Plane":
			is_RccCanvasEnable = false;
			is_HeliCopCanvasEnable = false;
			is_PlaneCanvasEnable = true;
			is_TruckCanvasEnable = false;
			canvases [1].SetActive (false);
			bikeReposeButton.SetActive (false);

			canvases [1].transform.GetChild (3).gameObject.SetActive (false);

			canvases [0].SetActive (true);
			canvases [2].SetActive (false);
			rccCanvas.SetActive (false);
			playersModels [3].SetActive (true);
			// For the plane, helicopter and truck, the pose is applied to child 0 in local space,
			// while the bike, quad and tank are placed in world space. Callers must pass values
			// that match each case.
			playersModels [3].transform.GetChild (0).gameObject.transform.localPosition = oldGariPos;
			playersModels [3].transform.GetChild (0).gameObject.transform.localEulerAngles = oldGariRot;
			playersModels [3].transform.GetChild (0).gameObject.GetComponent<Rigidbody> ().velocity = forwardDir * vehicleSpeed.magnitude;
			playersModels [3].transform.GetChild (0).gameObject.GetComponent<Rigidbody> ().AddForce (new Vector3 (0, 1, 0) * 1000);
			// Sets the plane throttle scrollbar input to 1 when the swap happens.
			planeThrotle.GetComponent<UnityStandardAssets.CrossPlatformInput.InputAxisScrollbar> ().HandleInput (1);
			break;
		case "Helicopter":
			is_RccCanvasEnable = false;
			is_HeliCopCanvasEnable = true;
			is_PlaneCanvasEnable = false;
			is_TruckCanvasEnable = false;
			canvases [1].SetActive (true);
			bikeReposeButton.SetActive (false);

			canvases [1].transform.GetChild (3).gameObject.SetActive (true);

			canvases [0].SetActive (false);
			canvases [2].SetActive (false);
			rccCanvas.SetActive (false);
			playersModels [4].SetActive (true);
			canvases [1].SetActive (true);
			// The helicopter appears 10 units above the old position and gets five times the usual
			// upward force.
			playersModels [4].transform.GetChild (0).gameObject.transform.localPosition = new Vector3 (oldGariPos.x,oldGariPos.y+10,oldGariPos.z);
			playersModels [4].transform.GetChild (0).gameObject.transform.localEulerAngles = oldGariRot;
			playersModels [4].transform.GetChild (0).gameObject.GetComponent<Rigidbody> ().velocity = forwardDir * vehicleSpeed.magnitude;
			playersModels [4].transform.GetChild (0).gameObject.GetComponent<Rigidbody> ().AddForce (new Vector3 (0, 1, 0) * 5000);
			GameManager.Instance.showtag = true;
			break;
		case "Truck":
			is_RccCanvasEnable = false;
			is_HeliCopCanvasEnable = false;
			is_PlaneCanvasEnable = false;
			is_TruckCanvasEnable = true;
			playersModels [5].SetActive (true);
			canvases [2].SetActive (true);
			rccCanvas.SetActive (false);
			//Write which layout u want to enable at this position in the canvses array
			canvases [0].SetActive (false);
			canvases [1].SetActive (false);
			bikeReposeButton.SetActive (false);

			// At "MonsterTruckReset" the truck body (child 0, child 2) is placed in world space
			// and keeps its current velocity. Any other point name places child 0 locally and sets
			// the body's velocity and upward force.
			if (pointName == "MonsterTruckReset") {
				print ("aya");
				playersModels [5].transform.GetChild (0).GetChild (2).gameObject.transform.position = oldGariPos;
				playersModels [5].transform.GetChild (0).GetChild (2).gameObject.transform.eulerAngles = oldGariRot;
			} else {
				playersModels [5].transform.GetChild (0).gameObject.transform.localPosition = oldGariPos;
				playersModels [5].transform.GetChild (0).gameObject.transform.localEulerAngles = oldGariRot;
				playersModels [5].transform.GetChild (0).GetChild (2).gameObject.GetComponent<Rigidbody> ().velocity = forwardDir * vehicleSpeed.magnitude;
				playersModels [5].transform.GetChild (0).GetChild (2).gameObject.GetComponent<Rigidbody> ().AddForce (new Vector3 (0, 1, 0) * 1000);
			}

			break;



		}
		// The dust effect switched on at the start of the swap is hidden again 1.5 s later on
		// scaled time.
		Invoke ("hideDust", 1.5f);
	}

	void setAllVehiclesHide(){
		foreach (GameObject vehicle in playersModels) {
			vehicle.SetActive (false);
		}
		rccCam.SetActive (false);
		rccCanvas.SetActive (false);

	}
	void hideDust(){
		dust.SetActive (false);
	}

	/// <summary>
	/// Each step waits 0.07 s, adds 0.1 alpha and starts a new copy of itself until alpha reaches
	/// 1, which takes roughly ten steps from 0. It then waits 1 s and hands over to fadeIn. Because
	/// tranparancy is reset only under the FadeProcess check in fadeIn, a later fade starts from
	/// the alpha left behind by the previous one.
	/// </summary>
	public IEnumerator fadeOut()
	{
		fadeImg.SetActive (true);
		starttime = false;
		yield return new WaitForSeconds(0.07f);
		Color colr = fadeImg.GetComponent<Image> ().color;
		tranparancy = tranparancy + 0.1f;
		colr.a = tranparancy;
		fadeImg.GetComponent<Image> ().color = colr;
		if (fadeImg.GetComponent<Image> ().color.a < 1) {

			StartCoroutine(fadeOut());
		} else
		{
			yield return new WaitForSeconds (1);
			StartCoroutine (fadeIn ());
			if (!GameManager.Instance.FadeProcess) {
			}
		}

	}

	/// <summary>
	/// Lowers alpha by 0.1 every 0.15 s through recursive coroutines until it reaches 0, then
	/// deactivates the fade image.
	/// </summary>
	IEnumerator fadeIn()
	{
		yield return new WaitForSeconds(0.15f);
		Color colr = fadeImg.GetComponent<Image> ().color;
		tranparancy1 = tranparancy1 - 0.1f;
		colr.a = tranparancy1;
		fadeImg.GetComponent<Image> ().color = colr;
		if (fadeImg.GetComponent<Image> ().color.a > 0) {
			StartCoroutine (fadeIn ());
		} else
		{
			if (!GameManager.Instance.FadeProcess) {
				GameManager.Instance.FadeProcess = true;
				tranparancy = 0;
				tranparancy1 = 1;
			}
			fadeImg.SetActive (false);
		}
	}

	/// <summary>
	/// Both helpers set localPosition. This one sets world-space rotation, while moveParkingArea
	/// sets local rotation. If no object has the given name, GameObject.Find returns null and the
	/// call throws.
	/// </summary>
	void moveParkingPointandTruckPos(string name,Vector3 pos,Vector3 rot){
		GameObject.Find(name).transform.localPosition = new Vector3 (pos.x, pos.y, pos.z);
		GameObject.Find(name).transform.eulerAngles = new Vector3 (rot.x, rot.y, rot.z);

	}
	void moveParkingArea(string name,Vector3 pos,Vector3 rot){
		GameObject.Find(name).transform.localPosition = new Vector3 (pos.x, pos.y, pos.z);
		GameObject.Find(name).transform.localEulerAngles = new Vector3 (rot.x, rot.y, rot.z);

	}
	
	
	/// <summary>
	/// Forces landscape orientation every frame and moves the parking target once the player or the
	/// enemy has cleared all checkpoints.
	/// </summary>
	void Update () {

        Screen.orientation = ScreenOrientation.LandscapeLeft;

		if (GameManager.Instance.allCheckPoints) {
			if (!once) {
				once = true;
				// Copies the position and rotation of "finalPoint" onto "PakingPoint". Whichever
				// completion flag comes first does the move; the second writes the same values
				// again.
				GameObject.Find ("PakingPoint").transform.position = GameObject.Find ("finalPoint").transform.position;
				GameObject.Find ("PakingPoint").transform.eulerAngles = GameObject.Find ("finalPoint").transform.eulerAngles;
			}
		}
		if (GameManager.Instance.enemy_ALL_CheckPoints_Cleared) {
			
			if (!once1) {
				once1 = true;
				GameObject.Find ("PakingPoint").transform.position = GameObject.Find ("finalPoint").transform.position;
				GameObject.Find ("PakingPoint").transform.eulerAngles = GameObject.Find ("finalPoint").transform.eulerAngles;
			}

		}
		if (Input.GetKey (KeyCode.Escape)) {
		}
	}

	/// <summary>
	/// Runs as an iTween oncomplete callback. It hides the controls, silences audio, shows at most
	/// one ad per scene and freezes time, which also stops any WaitForSeconds or Invoke that is
	/// still pending.
	/// </summary>
	void stopControlls()
	{
		hideControls ();
		AudioListener.pause = true;
		if (!onceTimeAd) {
			onceTimeAd = true;
			TsAdsManager.ShowUnityAd ();

		}
		Time.timeScale=0;
	}
	/// <summary>
	/// If "PakingPoint" has not reported a win, slides pause and Resume away and slides in the
	/// GameOver and/or Crashed panel, depending on the flags. Both panels can slide if both flags
	/// are set. Time.timeScale is set to 1 so the one-second slides can play; the Resume slide's
	/// oncomplete then calls stopControlls whether or not the game was won.
	/// </summary>
	public void GameOver()
    {
        if (!GameObject.Find("PakingPoint").GetComponent<collisionDetector>().gameWin)
        {
            iTween.MoveTo(GameObject.Find("pause"), iTween.Hash("y", 20, "time", 1, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(GameObject.Find("Resume"), iTween.Hash("y", 20, "time", 1, "easetype", iTween.EaseType.linear));
            gameOver = true;
            if (timeOver)
            {
                iTween.MoveTo(GameObject.Find("GameOver"), iTween.Hash("y", 0, "islocal", true, "time", 1, "easetype", iTween.EaseType.linear, "oncomplete", "stopControlls", "oncompletetarget", gameObject));
            }
            if (crashed)
            {
                iTween.MoveTo(GameObject.Find("Crashed"), iTween.Hash("y", 0, "islocal", true, "time", 1, "easetype", iTween.EaseType.linear, "oncomplete", "stopControlls", "oncompletetarget", gameObject));
            }
            starttime = false;
            GameManager.Instance.parkCounter = 0;
            if (PlayerPrefs.GetInt("levelCondiotions") == 1)
            {
                for (int i = 1; i <= 1; i++)
                {
                    // The loop runs only for i = 1 and shrinks the object "tag1" to zero scale.
                    iTween.ScaleTo(GameObject.Find("tag" + i), iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.01f, "easetype", iTween.EaseType.linear));
                }
            }

        }
        pause = false;
        iTween.MoveTo(GameObject.Find("Resume"), iTween.Hash("y", 20, "islocal", true, "time", 1, "easetype", iTween.EaseType.linear, "oncomplete", "stopControlls", "oncompletetarget", gameObject));
		Time.timeScale = 1;
		hideControls ();
	}

	/// <summary>
	/// Starts play. GameManager.Instance.Sound true means muted (soundOff sets it), so audio
	/// resumes only when it is false.
	/// </summary>
	void hideMission()
	{
		startgame = true;
		if (!GameManager.Instance.Sound) {
			AudioListener.pause = false;
		} else {
			AudioListener.pause = true;
		}
		Time.timeScale=1;
		iTween.MoveTo (GameObject.Find ("pause"), iTween.Hash ("y", 0.24f, "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));
		starttime = true;
		ShowControls ();
	}
	/// <summary>
	/// Enlarges the selected button, shrinks the other, and stores the choice in
	/// GameManager.Instance.Sound, where false means sound on.
	/// </summary>
	void soundOn(){
		GameObject.Find ("soundOnBtn").transform.localScale = new Vector3 (1.1f, 1.1f, 1.1f);
		GameObject.Find ("soundOffBtn").transform.localScale = new Vector3 (0.9f, 0.9f, 0.9f);
		GameManager.Instance.Sound = false;
		AudioListener.pause = false;
	}
	void soundOff(){
		GameObject.Find ("soundOnBtn").transform.localScale = new Vector3 (0.9f, 0.9f, 0.9f);
		GameObject.Find ("soundOffBtn").transform.localScale = new Vector3 (1.1f, 1.1f, 1.1f);
		GameManager.Instance.Sound = true;
		AudioListener.pause = true;
	}
	void showCont(){
		ShowControls();
	}
	void moveCars()
	{
	}

	/// <summary>
	/// The 0.1 s delay runs on scaled time before scene build index 2 is reloaded with the level
	/// number already advanced.
	/// </summary>
	IEnumerator nextleveltime()
	{
		yield return new WaitForSeconds (0.1f);
		Application.LoadLevel (2);
	}
	/// <summary>
	/// For each visible control canvas, sets its flag to true and hides the canvas. Flags are only
	/// ever set here, never cleared, so showBtns later chooses by its priority order.
	/// </summary>
	public void hideControls()
	{

		if (rccCanvas.activeSelf) {
			is_RccCanvasEnable = true;
			rccCanvas.SetActive (false);
			bikeReposeButton.SetActive (false);

		}
		if (canvases [0].activeSelf) {
			is_PlaneCanvasEnable = true;
			canvases [0].SetActive (false);
		}
		if (canvases [1].activeSelf) {
			is_HeliCopCanvasEnable = true;
			canvases [1].SetActive (false);
			canvases [1].transform.GetChild (3).gameObject.SetActive (false);
		}
		if (canvases [2].activeSelf) {
			is_TruckCanvasEnable = true;
			canvases [2].SetActive (false);
		}
	}
	IEnumerator hideWheel()
	{
		yield return new WaitForSeconds (0.2f);
	}
		

	/// <summary>
	/// Restores one control canvas according to the flags. The bike reposition button also returns
	/// whenever playersModels[0] is active.
	/// </summary>
	void showBtns()
	{

		if (is_RccCanvasEnable) {
			rccCanvas.SetActive (true);
		} else if (is_PlaneCanvasEnable) {
			canvases [0].SetActive (true);
		} else if (is_HeliCopCanvasEnable) {
			canvases [1].SetActive (true);
			canvases [1].transform.GetChild (3).gameObject.SetActive (true);
		} else if (is_TruckCanvasEnable) {
			canvases [2].SetActive (true);
		}

		if (playersModels [0].activeSelf) {
			bikeReposeButton.SetActive (true);
		}

	}
	/// <summary>
	/// Steering() and Arrows() keep RCC_Settings.useSteeringWheelForSteering and
	/// GameManager.Instance.steeringOfBus in step, and mark the chosen button by scaling it to 1.
	/// </summary>
	void steering() {
		GameObject.Find ("steerBtn").transform.localScale = new Vector3 (1, 1, 1);
		GameObject.Find ("arrowBtn").transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
		GameManager.Instance.steeringOfBus = true;
		RCC_Settings.instance.useSteeringWheelForSteering = true;
	}
	void Arrows() {
		GameObject.Find ("arrowBtn").transform.localScale = new Vector3 (1, 1, 1);
		GameObject.Find ("steerBtn").transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
		RCC_Settings.instance.useSteeringWheelForSteering = false;
		GameManager.Instance.steeringOfBus = false;
	}
	/// <summary>
	/// The 0.5 s Invoke runs on scaled time, so while Time.timeScale is 0 the controls do not
	/// appear until time resumes.
	/// </summary>
	public void ShowControls()
	{
		Invoke ("showBtns", 0.5f);
	}
	/// <summary>
	/// Reloads the race scene without changing the stored level, so the same level restarts.
	/// </summary>
	void replayfunc() {

		Time.timeScale = 1;
		GameManager.Instance.parkCounter = 0;
		replay = true;
		Application.LoadLevel (2);
	}
	/// <summary>
	/// The nextLevel guard means repeated calls raise the stored level only once per scene, for
	/// example from 3 to 4. Start clears the guard on the next load.
	/// </summary>
	void nextfunc() {

		Time.timeScale = 1;
		if (!GameManager.Instance.nextLevel) {
			int i = PlayerPrefs.GetInt ("levelCondiotions");
			i = i + 1;
			PlayerPrefs.SetInt ("levelCondiotions", i);
			GameManager.Instance.nextLevel = true;
		}
		StartCoroutine (nextleveltime ());
	}
	/// <summary>
	/// Pausing is refused once paused, timed out, crashed or won. The Resume panel slides in within
	/// 0.1 s, and time is frozen 0.5 s later by waitforPause.
	/// </summary>
	void pausetime() {
		if (!pause && !timeOver && !crashed && !GameObject.Find ("PakingPoint").GetComponent<collisionDetector> ().gameWin) {
			AudioListener.pause = true;
			iTween.MoveTo (GameObject.Find ("pause"), iTween.Hash ("y", 15, "time", 1, "easetype", iTween.EaseType.linear));
			iTween.MoveTo (GameObject.Find ("Resume"), iTween.Hash ("y", 0, "islocal", true, "time", 0.1f, "easetype", iTween.EaseType.linear));
			if (PlayerPrefs.GetInt ("levelCondiotions") == 1) {
				for (int i = 1; i <= 1; i++) {
					iTween.ScaleTo (GameObject.Find ("tag" + i), iTween.Hash ("x", 0, "y", 0, "z", 0, "time", 0.01f, "easetype", iTween.EaseType.linear));
				}
			}
			StartCoroutine (waitforPause ());
			pause = true;
			hideControls ();
        }
	}

	IEnumerator waitforPause(){

		// Time stops only after 0.5 s, so the 0.1 s Resume slide finishes first, and only if the game
		// was not resumed meanwhile.
		yield return new WaitForSeconds (0.5f);
		if (pause)
			Time.timeScale = 0;
	}
	/// <summary>
	/// The Resume panel slides out and moveControlls runs once it is gone. Play continues only if
	/// the race has not timed out or crashed, and audio resumes only when sound is not muted.
	/// </summary>
	void resumefunc() {
		if (pause) {
			iTween.MoveTo (GameObject.Find ("Resume"), iTween.Hash ("y", 20, "time", 1, "easetype", iTween.EaseType.linear, "oncomplete", "moveControlls", "oncompletetarget", gameObject));
			if (!timeOver && !crashed) {
				pause = false;
				if (!GameManager.Instance.Sound) {
					AudioListener.pause = false;
				}
				ShowControls ();
				Time.timeScale = 1;
			}
        }

	}
	/// <summary>
	/// Brings the pause button back to its play position unless the race has ended by time-out or
	/// crash.
	/// </summary>
	void moveControlls()
	{
		if (!timeOver && !crashed) {
			iTween.MoveTo (GameObject.Find ("pause"), iTween.Hash ("y", 0.24f, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
			if (GameManager.Instance.ShowButtons) {
			}
		} else {}
	}
	/// <summary>
	/// Time.timeScale is restored before loading scene 0, so the menu does not start frozen.
	/// </summary>
	void menufunc(){
		Time.timeScale = 1;
		TsAdsManager.ShowAdmobInterstitial ();
		TsAdsManager.VisibleAdmob ();
		Application.LoadLevel (0);
	}
	void menufunc1()
    {
		Time.timeScale = 1;
		TsAdsManager.ShowAdmobInterstitial ();
		TsAdsManager.VisibleAdmob ();
		Application.LoadLevel (0);
    }
	/// <summary>
	/// Application.Quit has no effect inside the editor.
	/// </summary>
	void yesfunc() {
		Application.Quit ();
	}
	/// <summary>
	/// Slides "MainBox" off screen after a 0.5 s delay, then brings the controls back and restarts
	/// the clock.
	/// </summary>
	void nofunc(){
		iTween.MoveTo (GameObject.Find ("MainBox"), iTween.Hash ("y", 20, "time", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear));
		ShowControls();
		starttime = true;
	}
}
