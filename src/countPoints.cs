/*
 * Tracks ordered checkpoints as the player drives through them. Every checkpoint is a sibling
 * under one parent, and GameManager.checkPointCounter counts how many have been passed. On a
 * player's first entry, a checkpoint with a tag other than Untagged also passes its tag, its name
 * and the current vehicle pose and velocity to trackGameObjects.changeVehicles. It then hides the
 * passed checkpoint, activates the next sibling and sets GameManager.allCheckPoints after the last
 * one, which collisionDetector requires before a finish counts as a win.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

public class countPoints : MonoBehaviour {

    bool once;
    bool one;
    trackGameObjects mainScript;
    Vector3 pPos;
    Vector3 pRot;
	// Use this for initialization
   
    void Start()
    {
        one = false;
        mainScript = (trackGameObjects)FindObjectOfType(typeof(trackGameObjects));
        once = false;
    }

    void ChangeParent() {

   
    }
    void OnTriggerEnter(Collider other)
    {
        // once makes each checkpoint count a single time, and the counter test stops further
        // entries after every sibling has been passed.
        if ((other.gameObject.tag == "Player") && (!once) && (GameManager.Instance.checkPointCounter < gameObject.transform.parent.gameObject.transform.childCount))
        {
            if (gameObject.tag != "Untagged")
            {
                GameObject gariOrigin = findVehicle(other.gameObject.transform.root.gameObject);
                Vector3 carVelocity;
                // Velocity comes from the vehicle's own Rigidbody, or from its third child's
                // Rigidbody when the vehicle object has none.
                if(gariOrigin.GetComponent<Rigidbody>())
                 carVelocity = gariOrigin.GetComponent<Rigidbody>().velocity;
                else
                 carVelocity = gariOrigin.transform.GetChild(2).GetComponent<Rigidbody>().velocity;
                // For vehicles whose name contains Monster, the pose comes from child 2 instead of
                // the vehicle object. The first such swap in a game also moves child 4 under child
                // 2, guarded by GameManager.firstChild.
                if (gariOrigin.name.Contains("Monster")&&!one) {
                    
                    one = true;
                    if (!GameManager.Instance.firstChild)
                    {
                        GameManager.Instance.firstChild = true;
                        print("cha gaya");
                        gariOrigin.transform.GetChild(4).transform.parent = gariOrigin.transform.GetChild(2).transform;
                    }
                    mainScript.changeVehicles(gameObject.tag, gariOrigin.transform.GetChild(2).position, gariOrigin.transform.GetChild(2).eulerAngles, gariOrigin.transform.GetChild(2).transform.forward,carVelocity, gameObject.name);
                }
                else {
                    mainScript.changeVehicles(gameObject.tag, gariOrigin.transform.position, gariOrigin.transform.eulerAngles, gariOrigin.transform.forward,carVelocity, gameObject.name);
                
                }

                if (gameObject.name == "BikeCam")
                {
                    // changeCamHeight runs one second after the swap and sets the follow camera to
                    // distance 8 and height 2.28.
                    Invoke("changeCamHeight", 1.0f);
                }

                if (gameObject.name == "BikeTire") {


                    foreach (GameObject obj in mainScript.originalBikeTyres)
                    {
                        obj.GetComponent<MeshRenderer>().enabled = false;
                    }

                    foreach (GameObject obj in mainScript.floatingBikeTyres)
                    {
                        obj.SetActive(true);
                    }
                
                }
            }
            GameObject.Find("pointSound").GetComponent<AudioSource>().Play();
            GameManager.Instance.checkPointCounter++;

            // Hides the sibling at the old count, not necessarily this object, so checkpoints must
            // be passed in sibling order. Example with three siblings: counter 0 becomes 1, child
            // 0 is hidden and child 1 shown. At count 3 no sibling is shown and allCheckPoints is
            // set.
            gameObject.transform.parent.gameObject.transform.GetChild(GameManager.Instance.checkPointCounter-1).gameObject.SetActive(false);
            if (GameManager.Instance.checkPointCounter + 1 <= gameObject.transform.parent.gameObject.transform.childCount)
            {
                gameObject.transform.parent.gameObject.transform.GetChild(GameManager.Instance.checkPointCounter).gameObject.SetActive(true);
            
            }
            if (GameManager.Instance.checkPointCounter == gameObject.transform.parent.gameObject.transform.childCount) {
                GameManager.Instance.allCheckPoints = true;
                print("full"+GameManager.Instance.checkPointCounter);
            }
            once = true;
            // With playersModels[3] or [4] active, the ArrowLookAt pointer is aimed at the next
            // checkpoint while one remains.
            if((mainScript.playersModels[3].activeSelf||mainScript.playersModels[4].activeSelf) && GameManager.Instance.checkPointCounter < gameObject.transform.parent.gameObject.transform.childCount)
              GameObject.FindObjectOfType<ArrowLookAt>().obj = gameObject.transform.parent.gameObject.transform.GetChild(GameManager.Instance.checkPointCounter).gameObject;
        }
        
    }

    void changeCamHeight() {

        mainScript.rccCam.GetComponent<SmoothFollow>().distance = 8;
        mainScript.rccCam.GetComponent<SmoothFollow>().height = 2.28f;
    
    }
    /// <summary>
    /// Returns the root if it is tagged gari, otherwise the root's first child if that is tagged
    /// gari, otherwise null.
    /// </summary>
    GameObject findVehicle(GameObject gariType) {
        GameObject gari=null;

        if (gariType.tag == "gari")
         gari = gariType;
        else if(gariType.transform.GetChild(0).gameObject.tag=="gari")
         gari = gariType.transform.GetChild(0).gameObject;

        return gari;
    }
    void Update()
    {
    }
}
