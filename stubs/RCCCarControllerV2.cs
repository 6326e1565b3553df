// Stand-in for the outside vehicle controller RCCCarControllerV2: only the max speed that the scripts set; it drives nothing.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {
    public float maxspeed;
}
