using UnityEngine;

public class Empty : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
		// Resets the shared counter to zero whenever this scene object starts.
		Gamemanager.Next_int = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
