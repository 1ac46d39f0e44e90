/*
 * Runs the delivery stops for levelCondiotions 9 and 10. When the object named Colliders(Clone)
 * enters, or callTrigger replays that entry with trackGameObjects.col, OnTriggerEnter freezes the
 * arriving vehicle and moves the pause and Timer UI. On level 9 or 10 it also relocates
 * DeliveryPoint and PakingPoint, fades, and activates that level's scene objects and hurdles from
 * collisionDetector.levelHurdle. It then starts showUnloadAnim, which plays a timed unloading
 * scene with rcccam off and afterwards restores the camera, bus, UI, timer and controls.
 * GameManager.parkCounter is shared with collisionDetector, which resets it on a win.
 */
using UnityEngine;
using System.Collections;

public class deliveryPoint : MonoBehaviour
{

    public GameObject rcccam;
    public GameObject[] cams;
    bool firsttime;
    public GameObject[] trains;
    public GameObject tireAnim;
    bool once;
    trackGameObjects tObj;
    public GameObject dumSemiTruck;
    collisionDetector winningScript;
    public GameObject buildingFire;
    public GameObject firstAccident;
    // Use this for initialization
    void Start()
    {
        tObj = GameObject.Find("Track").GetComponent<trackGameObjects>();
        winningScript = GameObject.FindObjectOfType<collisionDetector>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void callTrigger() {
        // Lets other code run the arrival sequence without a physics contact, using the collider
        // stored on the track script.
        StartCoroutine(OnTriggerEnter(tObj.col));
    
    }
  public IEnumerator OnTriggerEnter(Collider other)
    {
        // Any other collider is ignored entirely, including the unloading scene.
        if (other.gameObject.name == "Colliders(Clone)")
        {
            iTween.MoveTo(GameObject.Find("pause"), iTween.Hash("y", 15f, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(GameObject.Find("Timer"), iTween.Hash("y", 15f, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
            other.transform.root.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            // The arriving vehicle stays kinematic until showUnloadAnim clears isKinematic on
            // tObj.bus at its end.
            other.transform.root.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            if (PlayerPrefs.GetInt("levelCondiotions") == 9)
            {
                GameManager.Instance.parkCounter++;
                // This block runs only when parkCounter was 0 before this arrival, and it sets the
                // counter back to 0 after the two-second wait.
                if (GameManager.Instance.parkCounter == 1)
                {
                    moveParkingPoint("DeliveryPoint", new Vector3(498.41f, -50, 818), new Vector3(90, 170.02f, 0));
                    moveParkingPoint("PakingPoint", new Vector3(1392.27f, -2.08f, 775.62f), new Vector3(90, -18.19f, 0));
                    tObj.hideControls();
                    tObj.tranparancy = 0;
                    tObj.tranparancy1 = 1;
                    StartCoroutine(tObj.fadeOut());
                    // The two-second wait lets the fade play before the fire is shown and rccCam
                    // is turned off.
                    yield return new WaitForSeconds(2.0f);
                    buildingFire.SetActive(true);
                    tObj.rccCam.SetActive(false);
                    winningScript.levelHurdle[7].SetActive(true);
                    GameManager.Instance.parkCounter = 0;
            }

           
       }
            if (PlayerPrefs.GetInt("levelCondiotions") == 10)
            {
                GameManager.Instance.parkCounter++;
                if (GameManager.Instance.parkCounter == 1)
                {
                    moveParkingPoint("DeliveryPoint", new Vector3(498.41f, -50, 818), new Vector3(90, 170.02f, 0));
                    moveParkingPoint("PakingPoint", new Vector3(1652.98f, -2.08f, 872.94f), new Vector3(90, 90, 0));
                    tObj.hideControls();
                    tObj.tranparancy = 0;
                    tObj.tranparancy1 = 1;
                    StartCoroutine(tObj.fadeOut());
                    yield return new WaitForSeconds(2.0f);
                    firstAccident.SetActive(true);
                    tObj.rccCam.SetActive(false);
                    winningScript.levelHurdle[0].SetActive(true);
                    winningScript.levelHurdle[9].SetActive(true);
                    GameManager.Instance.parkCounter = 0;
                }


            }
            // Runs for every level once the steps above, including their waits, have finished,
            // since it comes after the yields in this coroutine.
            StartCoroutine(showUnloadAnim());
        }
    }

    IEnumerator showUnloadAnim() {
        if (PlayerPrefs.GetInt("levelCondiotions") == 9)
        {
            GameManager.Instance.arrowPos = false;
            moveParkingPoint(tObj.bus.name, new Vector3(1729.43f, 1.56f, 1026.88f), new Vector3(0, 180, 0));
            rcccam.SetActive(false);
            winningScript.levelHurdle[7].transform.GetChild(1).gameObject.SetActive(true);
            // Slides child 0 of hurdle 7 to local z 4.72 over four seconds, and the equal wait
            // below ends together with it.
            iTween.MoveTo(winningScript.levelHurdle[7].transform.GetChild(0).gameObject, iTween.Hash("z", 4.72f, "islocal", true, "time", 4f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(4.0f);
            rcccam.SetActive(true);
            tObj.bus.SetActive(true);
            winningScript.levelHurdle[7].SetActive(false);
            iTween.MoveTo(GameObject.Find("pause"), iTween.Hash("y", 0.46f, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(GameObject.Find("Timer"), iTween.Hash("y", 1.43f, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
            GameObject.Find("Track").GetComponent<trackGameObjects>().starttime = true;
            GameObject.Find("Track").GetComponent<trackGameObjects>().ShowControls();
        }
        else if (PlayerPrefs.GetInt("levelCondiotions") == 10)
        {
            GameManager.Instance.arrowPos = false;
            rcccam.SetActive(false);
            tObj.bus.SetActive(false);
            winningScript.levelHurdle[9].SetActive(true);
            // Level 10 shows hurdle 9 for eight seconds with the bus hidden, then switches hurdles
            // 9 and 0 off and hurdle 11 on.
            yield return new WaitForSeconds(8.0f);
            rcccam.SetActive(true);
            tObj.bus.SetActive(true);
            winningScript.levelHurdle[9].SetActive(false);
            winningScript.levelHurdle[0].SetActive(false);
            winningScript.levelHurdle[11].SetActive(true);
            iTween.MoveTo(GameObject.Find("pause"), iTween.Hash("y", 0.46f, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(GameObject.Find("Timer"), iTween.Hash("y", 1.43f, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
            GameObject.Find("Track").GetComponent<trackGameObjects>().starttime = true;
            GameObject.Find("Track").GetComponent<trackGameObjects>().ShowControls();
        
        }
            // Runs on every level and hands the bus back to physics; on levels other than 9 and 10
            // it follows straight after the freeze in OnTriggerEnter.
            tObj.bus.GetComponent<Rigidbody>().isKinematic = false;

            print("shop cam off");
    }
    void handleControlls() {

        // Hides and then shows the controls, so they end up shown.
        tObj.hideControls();
        tObj.ShowControls();
    
    }

    void moveParkingPoint(string name, Vector3 pos, Vector3 rot)
    {
        GameObject.Find(name).transform.localPosition = new Vector3(pos.x, pos.y, pos.z);
        GameObject.Find(name).transform.localEulerAngles = new Vector3(rot.x, rot.y, rot.z);
    }
}
