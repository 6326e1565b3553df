/*
 * Shows tutorial messages when the object carrying this script enters tagged trigger colliders,
 * passing each text to the TextTyper on InstructionsManual. Markers tagged M1-1 to M5-1 each give
 * one step's message and are then switched off. The first terrain contact gives a level-specific
 * hint and lowers the vehicle's maxspeed, with the Once flag making that happen a single time
 * after Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForInstructions : MonoBehaviour {
    public GameObject InstructionsManual;
    /// <summary>
    /// Set true in Start and cleared on the first terrain contact, so the terrain hint and speed
    /// cap run once.
    /// </summary>
    bool Once;

	// Use this for initialization
	void Start () {
        Once = true;
    }
	
	// Update is called once per frame
	void Update () {
		
	}



    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "M1-1") {
            InstructionsManual.GetComponent<TextTyper>().Messenger("Welcome, young farmer. The first step in cultivating crops is to plough the land. Follow the arrows and attach a plougher to your tractor");
            // Deactivating the marker keeps it from firing again if the vehicle re-enters it.
            col.gameObject.SetActive(false);
        }

        else if (col.gameObject.tag == "M3-1")
        {
            InstructionsManual.GetComponent<TextTyper>().Messenger("The third step in cultivating crops is to water the land. Follow the arrows and attach a sprinkler to your tractor");
            col.gameObject.SetActive(false);
        }

        else if (col.gameObject.tag == "M2-1")
        {
            InstructionsManual.GetComponent<TextTyper>().Messenger("The second step in cultivating crops is to seed the land. Follow the arrows and attach a seeder to your tractor");
            col.gameObject.SetActive(false);
        }

        else if (col.gameObject.tag == "M4-1")
        {
            InstructionsManual.GetComponent<TextTyper>().Messenger("Congratulations! Our first batch of crops has grown. Its time to harvest them. Go straight down this road to reach the farm ");
            col.gameObject.SetActive(false);
        }

        else if (col.gameObject.tag == "M5-1")
        {
            InstructionsManual.GetComponent<TextTyper>().Messenger("The combine harvester is done with  the crops. Its time to collect grains from the harvester. Follow this road and align the trolley as shown. After collection drop them off in the Silo");
            col.gameObject.SetActive(false);
        }

        else if (col.gameObject.tag == "TerrainTexture")
        {
            if (Once == true)
            {
                // Levels repeat in a cycle of five: 1, 6, 11 plough; 2, 7, 12 seed; 3, 8, 13
                // spray. Any other level gets no hint here but still gets the speed cap below.
                if (PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 11)
                {
                    InstructionsManual.GetComponent<TextTyper>().Messenger("Press the plowing button to start ploughing");
                }
                else if(PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 7 || PlayerPrefs.GetInt("Level") == 12)
                {
                    InstructionsManual.GetComponent<TextTyper>().Messenger("Press the seeding button to start planting seeds");
                }
                else if (PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 8 || PlayerPrefs.GetInt("Level") == 13)
                {
                    InstructionsManual.GetComponent<TextTyper>().Messenger("Press the spraying button to start sprinkling the water");
                }
                // Needs an RCCCarControllerV2 on this same object; without one, GetComponent
                // returns null and this line throws.
                gameObject.GetComponent<RCCCarControllerV2>().maxspeed = 5;
                Once = false;
            }


        }
    }
}
