using UnityEngine;

/// <summary>
/// The run's shared state. One object for the whole run: it is made on first use and outlives
/// scene loads.
/// </summary>
public class GameManager : MonoBehaviour {

	static GameManager instance;

	public bool firstTime;
	public bool allCheckPoints;
	public int parkCounter;
	public float leveTime;
	public int checkPointCounter;
	public bool firstChild;
	public int enemy_CheckPoint_Counter;
	public bool enemy_ALL_CheckPoints_Cleared;
	public bool useRot;
	public bool TankRot;
	public bool changeSpeed;
	public bool nextLevel;
	public bool showtag;
	public bool FadeProcess;
	public bool Sound;
	public bool ShowButtons;
	public bool steeringOfBus;
	public bool arrowPos;

	public static GameManager Instance {
		get {
			if (!instance) {
				instance = new GameObject("GameManager").AddComponent<GameManager>();
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}
}
