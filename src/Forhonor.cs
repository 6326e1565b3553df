/*
 * Each frame, shows Text while this object has no parent and hides it once the object is attached
 * under another transform. On the first attached frame it also sends a level-specific instruction
 * to the TextTyper on InstructionsManual. Once is set only in Start, so detaching and reattaching
 * shows Text again but never repeats the message.
 */
using UnityEngine;
using UnityEngine.UI;

public class Forhonor : MonoBehaviour {
    public GameObject Text;
    public GameObject InstructionsManual;
    bool Once;

	// Use this for initialization
	void Start () {
        Once = true;
    }
	
	// Update is called once per frame
	void Update () {
        if (gameObject.transform.parent == null)
        {
            Text.SetActive(true);
        }
        else 
        {
            Text.SetActive(false);

            // Same five-level cycle as the terrain hints: 1, 6, 11 plough; 2, 7, 12 seed; 3, 8, 13
            // spray; other levels get no message.
            if (Once == true) 
            {
                if (PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 11)
                {
                    InstructionsManual.GetComponent<TextTyper>().Messenger("Great,Now head to the farm and start ploughing the land,You have to plough atleast 80% of the land");
                } else if (PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 7 || PlayerPrefs.GetInt("Level") == 12)
                {
                    InstructionsManual.GetComponent<TextTyper>().Messenger("Great,Now head to the farm and start seeding the land,You have to plant seeds over atleast 80% of the land");
                } else if (PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 8 || PlayerPrefs.GetInt("Level") == 13)
                {
                    InstructionsManual.GetComponent<TextTyper>().Messenger("Great,Now head to the farm and start spraying water. You have to irrigate over atleast 80% of the total land");
                }

                Once = false;

            }

        }
		
	}
}
