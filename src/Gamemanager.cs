using UnityEngine;

public class Gamemanager : MonoBehaviour {

    // 1 makes the menu open on level selection; Empty sets it back to 0.
    public static int Next_int;
}
