/*
 * Runs a level-select screen that slides a row of eight levels left or right and starts the
 * focused one. Start resets audio, makes both saved PlayerPrefs values at least 1 and hides child
 * 0 of every level already unlocked. leftFunc and rightFunc move the parent by 2 units with
 * iTween, update rightCounter, switch the arrow buttons at either end and enlarge the focused
 * level. btnLevel saves the chosen level and loads scene 2 in the background.
 */
using UnityEngine;

public class LevelsEffects : MonoBehaviour {
	AsyncOperation load;
	public GameObject loadingMenu;
	bool showLoadingBar;
	float x_ =.3f;
	float delay = .5f;
	/// <summary>
	/// The focused level, counted from 1; after each slide it equals rightCounter + 1, and btnLevel
	/// saves this value.
	/// </summary>
	int levelNumber=1;
	bool btnPress;


	public GameObject bar;

	public GameObject [] levels;

	bool btnRCheck;
	bool btnLCheck;
	bool entry;

	/// <summary>
	/// Index of the focused level, from 0 to 7; reaching either end disables that arrow button.
	/// </summary>
	int rightCounter;

	public GameObject parent;

	bool goBack;

	int slideNum;

	static int Level =1;
	static int levelConditions = 1;
	
	void Start () {
		goBack = false; 

		AudioListener.pause = false;
		AudioListener.volume = 1 ;

		TsAdsManager.VisibleAdmob();

		if(GameManager.Instance.firstTime)
			{
				TsAdsManager.InitializeAdmobInterstitial();
				print("intializeAd");
			}
		GameObject.Find("bgSound").GetComponent<AudioSource>().volume =1;
		rightCounter = 0;
		showLoadingBar =false;
		btnPress = false;
		Level = 1;


		// A missing key reads as 0, so on the first run both values become 1 and level 1 is
		// unlocked.
		if(PlayerPrefs.GetInt("levelCondiotions") == 0){
			PlayerPrefs.SetInt("levelCondiotions",1);
		}

			if(PlayerPrefs.GetInt("Level") ==0){
			PlayerPrefs.SetInt("Level",1);
		}


		Debug.Log(PlayerPrefs.GetInt("Level"));
		// Hides child 0 of each unlocked level; for example, a saved Level of 3 clears it on
		// levels[0] to levels[2], so levels needs at least that many entries.
		for(int i= 1; i <= PlayerPrefs.GetInt("Level"); i++){
			levels[i-1].transform.GetChild(0).gameObject.SetActive(false);
		}

		GameObject.Find("leftBtn").GetComponent<tk2dButton>().enabled = false;
		btnLCheck =true;
	}

	void leftFunc(){
	
		// entry stays true until onCompletelvlitween runs when the tween ends, so a press during a
		// slide is ignored.
		if(rightCounter >=0 && btnLCheck ==false  && !entry){
				entry =true;
				--rightCounter;

								slideNum +=2;
								iTween.MoveTo(parent, iTween.Hash ("x", slideNum, "speed", 15 ,"islocal",true,"easetype", iTween.EaseType.linear,"oncomplete","onCompletelvlitween" ,"oncompletetarget",gameObject));
		
				if(rightCounter ==0){
					GameObject.Find("leftBtn").GetComponent<tk2dButton>().enabled = false;
					btnLCheck =true;
				}

				if( rightCounter < 7){
				GameObject.Find("rightBtn").GetComponent<tk2dButton>().enabled = true;
				btnRCheck =false;
				}
				
				getlevelFormUser(rightCounter+1);
				
		}
	}
	
	void rightFunc(){
				if(rightCounter < 8 && btnRCheck ==false && !entry){
									entry =true;
								++rightCounter;
								// Example from the start: rightCounter becomes 1, the parent moves
								// to local x -2, and level 2 is scaled up.
								slideNum-=2;

								iTween.MoveTo(parent, iTween.Hash ("x", slideNum, "speed", 15 ,"islocal",true,"easetype", iTween.EaseType.linear,"oncomplete","onCompletelvlitween" ,"oncompletetarget",gameObject));

								if(rightCounter ==7){
									GameObject.Find("rightBtn").GetComponent<tk2dButton>().enabled = false;
									btnRCheck =true;
								}

								if(rightCounter >0){
										GameObject.Find("leftBtn").GetComponent<tk2dButton>().enabled = true;
										btnLCheck =false;
								}

						getlevelFormUser(rightCounter+1);

				}
		
	}

	void onCompletelvlitween(){
				entry =false;
		}

	void Update () {
		Screen.orientation =ScreenOrientation.Landscape;
		if(Input.GetKey(KeyCode.Escape) && goBack ==false)
			{
				Application.LoadLevel(0);
			}
		
	}
 
	void getlevelFormUser(int levelNum){
		levelNumber =levelNum;
		// Scales all eight entries, so levels must hold at least eight of them.
		for(int i=1; i <9; ++i)
			{
				if(i==levelNumber)
					{
						levels[i-1].transform.localScale = new Vector3(.9f,.9f,.9f);
					}else 
						levels[i-1].transform.localScale = new Vector3(.6f,.6f,.6f);
			}
	}
	
	public void btnLevel(){
			// Only levels up to the saved Level can start; goBack then keeps Escape and back from
			// loading scene 0 while scene 2 loads.
			if(!btnPress && levelNumber <= PlayerPrefs.GetInt("Level"))
				{
			PlayerPrefs.SetInt("levelCondiotions",levelNumber);
				print("showAd");
			TsAdsManager.ShowAdmobInterstitial();
			goBack = true;
			loadingMenu.SetActive(true);
			GameObject.Find("rightBtn").transform.localScale = Vector3.zero;
			GameObject.Find("leftBtn").transform.localScale = Vector3.zero;
			GameObject.Find("okBtn").transform.localScale = Vector3.zero;
			GameObject.Find("backBtn").transform.localScale = Vector3.zero;

			showLoadingBar = true;
				load = Application.LoadLevelAsync(2);
				}
	}

	void back(){
		if(!goBack)
			Application.LoadLevel(0);
	}
	
}
