using UnityEngine;

public class rotBikeTyres : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Spins only above speed 1; 20 * 20 gives 400 degrees per second about local X.
        if(transform.root.gameObject.GetComponent<BikeControl>().speed > 1f)
            transform.Rotate((Time.deltaTime) * 20 * 20, 0, 0);
    }
}
