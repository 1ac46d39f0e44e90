/*
 * Advances an enemy along a chain of checkpoint triggers that are siblings under one parent,
 * keeping progress in the shared GameManager counter and flagging when the last one is cleared.
 * Each first entry by an "Enemy" object hides the current checkpoint, shows the next one, and
 * swaps the visible enemy vehicle according to this checkpoint's tag. Rig checkpoints also let the
 * new vehicle's physics run for one second before kinTrue freezes it and snaps it back into place.
 * Tyre checkpoints toggle between the original and floating bike tyre sets held by
 * trackGameObjects.
 */
using UnityEngine;

public class enemyCheckPoint : MonoBehaviour
{
    bool once = false;
    trackGameObjects mainScript;
    GameObject temp, activeEnemy;
    void Start()
    {
        mainScript = FindObjectOfType<trackGameObjects>();
        once = false;
    }

    void OnTriggerEnter(Collider other)
    {
        // The counter is global, so progress is shared by every checkpoint under the same parent,
        // and once it equals the sibling count no further trigger does anything.
        if (other.gameObject.tag == "Enemy" && !once && GameManager.Instance.enemy_CheckPoint_Counter < gameObject.transform.parent.gameObject.transform.childCount)
        {
            GameManager.Instance.enemy_CheckPoint_Counter++;
            // This hides the child indexed by the old counter value, which is the expected
            // checkpoint and not necessarily this object. For example, with 3 children the counter
            // goes from 0 to 1, child 0 is hidden and child 1 is shown.
            gameObject.transform.parent.gameObject.transform.GetChild(GameManager.Instance.enemy_CheckPoint_Counter - 1).gameObject.SetActive(false);
            if (GameManager.Instance.enemy_CheckPoint_Counter + 1 <= gameObject.transform.parent.gameObject.transform.childCount)
            {
                gameObject.transform.parent.gameObject.transform.GetChild(GameManager.Instance.enemy_CheckPoint_Counter).gameObject.SetActive(true);
            }
            // With 3 children, the third accepted entry raises the counter to 3, so no next child
            // is shown and the cleared flag is set.
            if (GameManager.Instance.enemy_CheckPoint_Counter == gameObject.transform.parent.gameObject.transform.childCount)
            {
                GameManager.Instance.enemy_ALL_CheckPoints_Cleared = true;
                print("full" + GameManager.Instance.enemy_CheckPoint_Counter);
            }
            // This stops a lingering or re-entering collider from advancing the counter twice
            // through the same checkpoint.
            once = true;
            // Must run before the rig check below, since it sets activeEnemy to the vehicle just
            // activated.
            activeRelativeEnemy();
            if (gameObject.name == "TankRig" || gameObject.name == "QuadBikeRig" || gameObject.name == "BikeRig")
            {
                if (activeEnemy != null)
                {
                    activeEnemy.GetComponent<Rigidbody>().isKinematic = false;
                    // The vehicle stays non-kinematic, so it is simulated by physics, for one
                    // second, and then kinTrue re-freezes it.
                    Invoke("kinTrue", 1f);
                    print("kin");
                }
            }
            // Only yaw is kept on the entering object's root, which levels out any pitch or roll
            // it gained before the vehicle swap.
            other.transform.root.gameObject.transform.eulerAngles = new Vector3(0, other.transform.root.gameObject.transform.eulerAngles.y, 0);
            if (gameObject.name == "BikeTire")
            {
                foreach (GameObject originalTyre in mainScript.enemyOriginalBikeTyres)
                {
                    originalTyre.SetActive(false);
                }
                foreach (GameObject floatingTyre in mainScript.enemyFloatingBikeTyres)
                {

                    floatingTyre.SetActive(true);
                }
            }
            if (gameObject.name == "Tire")
            {
                foreach (GameObject originalTyre in mainScript.enemyOriginalBikeTyres)
                {
                    originalTyre.SetActive(true);
                }
                foreach (GameObject floatingTyre in mainScript.enemyFloatingBikeTyres)
                {
                    floatingTyre.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// The vehicle is returned to its parent's origin, or 0.43 units up for QuadBikeAI, and tilted
    /// level again. This relies on activeEnemy still being set from the trigger that scheduled the
    /// call.
    /// </summary>
    void kinTrue()
    {
        activeEnemy.GetComponent<Rigidbody>().isKinematic = true;
        if(activeEnemy.name == "QuadBikeAI")
        {
            activeEnemy.transform.localPosition = new Vector3(0, 0.43f, 0);
        }
        else
        {
            activeEnemy.transform.localPosition = Vector3.zero;
        }
        activeEnemy.transform.localEulerAngles = new Vector3(0, activeEnemy.transform.localEulerAngles.y, 0);
    }
    void setPos()
    {
    }
    void activeRelativeEnemy()
    {
        // Every vehicle is hidden first, so at most one enemy vehicle is visible after the switch.
        for (int i = 0; i < (mainScript.enemyAI.transform.childCount); i++)
        {
            mainScript.enemyAI.transform.GetChild(i).gameObject.SetActive(false);
        }
        // Tags map to fixed child indices of enemyAI; an unlisted tag leaves all vehicles hidden
        // and activeEnemy unchanged.
        switch (gameObject.tag)
        {
            case "Bike":
                mainScript.enemyAI.transform.GetChild(1).gameObject.SetActive(true);
                activeEnemy = mainScript.enemyAI.transform.GetChild(1).gameObject;
                break;
            case "Helicopter":
                mainScript.enemyAI.transform.GetChild(3).gameObject.SetActive(true);
                activeEnemy = mainScript.enemyAI.transform.GetChild(3).gameObject;
                break;
            case "Tank":
                mainScript.enemyAI.transform.GetChild(5).gameObject.SetActive(true);
                activeEnemy = mainScript.enemyAI.transform.GetChild(5).gameObject;
                break;
            case "Plane":
                mainScript.enemyAI.transform.GetChild(4).gameObject.SetActive(true);
                activeEnemy = mainScript.enemyAI.transform.GetChild(4).gameObject;
                break;
            case "Truck":
                mainScript.enemyAI.transform.GetChild(2).gameObject.SetActive(true);
                activeEnemy = mainScript.enemyAI.transform.GetChild(2).gameObject;
                break;
            case "QuadBike":
                mainScript.enemyAI.transform.GetChild(0).gameObject.SetActive(true);
                activeEnemy = mainScript.enemyAI.transform.GetChild(0).gameObject;
                break;

        }
    }
    void Update()
    {
    }
}
