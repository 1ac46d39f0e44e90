// Stand-in for the bike controller: its gear, and its speed in km/h read each frame from the
// bike's Rigidbody.
using UnityEngine;

public class BikeControl : MonoBehaviour
{
    public int currentGear;
    public float speed;

    void Update() => speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
}
