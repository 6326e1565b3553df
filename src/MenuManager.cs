/*
 * Runs the main menu scene. Public handlers wired to UI buttons show and hide panels in pairs: the
 * menu, level selection, settings, rating and more-games panels. Level buttons are locked in
 * Awake, then unlocked in Start from saved PlayerPrefs flags, and the stored control scheme is
 * highlighted. Picking a level saves it and shows the loading panel. Update then advances a
 * slider, shows one interstitial ad past the halfway mark and loads the Transporter scene near the
 * end.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class MenuManager : MonoBehaviour
{

    public GameObject Menu;
    public GameObject LevelSelection;
    public Button[] LevelButtons;
    public GameObject SettingsPanel;
    public Button Steering_butt,Tilt_butt,LeftRight_butt;
    public GameObject RateUspanel;
    public GameObject MorePanel;
    public GameObject Loading;
    public Slider Loading_slider;
    /// <summary>
    /// Gates the slider in Update. Start sets it true, so the bar advances while hidden until the
    /// ad check.
    /// </summary>
    bool barRunning;
    /// <summary>
    /// Keeps the interstitial to at most one per scene load, since only Start sets it back to
    /// false.
    /// </summary>
    bool adShown;

    void Awake()
    {
        // Locks every level button except index 0, so the first level stays playable. LevelButtons
        // needs at least 15 entries or this throws.
        for (int i = 1; i < 15 ; i++)
        {
            LevelButtons[i].interactable = false;
        }
    }

    void Start()
    {
        
        LevelSelection.SetActive(false);
        Menu.SetActive(true);
        Time.timeScale = 1;
        AudioListener.volume = 1;

        SettingsPanel.SetActive(false);
        RateUspanel.SetActive(false);
        MorePanel.SetActive(false);
        Loading.SetActive(false);

        // GetInt returns 0 for a missing key, so a first run highlights the left/right button. The
        // unselected buttons keep their editor colours here.
        if(PlayerPrefs.GetInt("Controls") == 0)
        {
            LeftRight_butt.GetComponent<Image>().color = Color.yellow;
            LeftRight_butt.gameObject.transform.GetChild(0).GetComponent<Image>().color = Color.yellow;

        }
        else if(PlayerPrefs.GetInt("Controls") == 1)
        {
            Steering_butt.GetComponent<Image>().color = Color.yellow;
        }
        else if (PlayerPrefs.GetInt("Controls") == 2)
        {
            Tilt_butt.GetComponent<Image>().color = Color.yellow;
        }
        
        // A Next_int value other than 0 or 1 leaves the menu showing, as set above.
        if (Gamemanager.Next_int == 0)
        {            
            Menu.SetActive(true);
            LevelSelection.SetActive(false);
        }
        else if (Gamemanager.Next_int == 1)
        {
            Menu.SetActive(false);
            LevelSelection.SetActive(true);
        }

        // পূর্বে লক করা লেভেল আনলক করতে
        if (PlayerPrefs.GetInt("Level2") == 1)
        {
            LevelButtons[1].interactable = true;
        }
        if (PlayerPrefs.GetInt("Level3") == 1)
        {
            LevelButtons[2].interactable = true;
        }
        if (PlayerPrefs.GetInt("Level4") == 1)
        {
            LevelButtons[3].interactable = true;
        }
        if (PlayerPrefs.GetInt("Level5") == 1)
        {
            LevelButtons[4].interactable = true;
        }
        if (PlayerPrefs.GetInt("Level6") == 1)
        {
            LevelButtons[5].interactable = true;
        }
        if (PlayerPrefs.GetInt("Level7") == 1)
        {
            LevelButtons[6].interactable = true;
        }
        if (PlayerPrefs.GetInt("Level8") == 1)
        {
            LevelButtons[7].interactable = true;
        }
        if (PlayerPrefs.GetInt("Level9") == 1)
        {
            LevelButtons[8].interactable = true;
        }
        if (PlayerPrefs.GetInt("Level10") == 1)
        {
            LevelButtons[9].interactable = true;
        }
        if (PlayerPrefs.GetInt("Level11") == 1)
        {
            LevelButtons[10].interactable = true;
        }
        if (PlayerPrefs.GetInt("Level12") == 1)
        {
            LevelButtons[11].interactable = true;
        }
        if (PlayerPrefs.GetInt("Level13") == 1)
        {
            LevelButtons[12].interactable = true;
        }
        if (PlayerPrefs.GetInt("Level14") == 1)
        {
            LevelButtons[13].interactable = true;
        }
        if (PlayerPrefs.GetInt("Level15") == 1)
        {
            LevelButtons[14].interactable = true;
        }

        barRunning = true;
        adShown = false;
        // Preloads an interstitial so one is ready when the bar reaches the halfway check.
        GoogleMobileAdsScript.Instance.RequestInterstitial();
}


    void Update()
    {
        if (barRunning)
        {
            // At 0.5 per second and normal time scale, a value starting at 0 passes 0.5 after
            // about one second and 0.9 after about 1.8 seconds.
            Loading_slider.value += Time.deltaTime * .5f;
            if(Loading_slider.value > .9f)
            {
                SceneManager.LoadScene("Transporter");
            }
            else if(Loading_slider.value > .5f && !adShown)
            {
                GoogleMobileAdsScript.Instance.ShowInterstitial();
                GoogleMobileAdsScript.Instance.RequestInterstitial();
                adShown = true;
                // Keeps the bar running only if the loading panel is visible. This makes the
                // hidden run begun in Start stop near 0.5 instead of loading a scene.
                barRunning = Loading.activeSelf;
            }
        }
    }

    public void Play()
    {
        Menu.SetActive(false);
        LevelSelection.SetActive(true);
    }
    public void LevelSelectionFunc(int n)
    {
        // The slider is not reset here, so loading resumes from where the bar stopped. Because
        // adShown is already true, no second ad appears.
        PlayerPrefs.SetInt("Level", n);
        barRunning = true;
        Loading.SetActive(true);
    }
    public void Back()
    {
        Menu.SetActive(true);
        LevelSelection.SetActive(false);
    }

    public void Settings()
    {
        SettingsPanel.SetActive(true);
        Menu.SetActive(false);
    }
    public void LeftRight()
    {
        PlayerPrefs.SetInt("Controls", 0);
        LeftRight_butt.GetComponent<Image>().color = Color.yellow;
        // The first child image is recoloured too, so both parts of this button match. Steering
        // and Tilt set it back to white.
        LeftRight_butt.gameObject.transform.GetChild(0).GetComponent<Image>().color = Color.yellow;
        Steering_butt.GetComponent<Image>().color = Color.white;
        Tilt_butt.GetComponent<Image>().color = Color.white;
    }
    public void Steering()
    {
        PlayerPrefs.SetInt("Controls", 1);
        Steering_butt.GetComponent<Image>().color = Color.yellow;
        Tilt_butt.GetComponent<Image>().color = Color.white;
        LeftRight_butt.GetComponent<Image>().color = Color.white;
        LeftRight_butt.gameObject.transform.GetChild(0).GetComponent<Image>().color = Color.white;
    }
    public void Tilt()
    {
        PlayerPrefs.SetInt("Controls", 2);
        Tilt_butt.GetComponent<Image>().color = Color.yellow;
        LeftRight_butt.GetComponent<Image>().color = Color.white;
        Steering_butt.GetComponent<Image>().color = Color.white;
        LeftRight_butt.gameObject.transform.GetChild(0).GetComponent<Image>().color = Color.white;
    }
    public void Okay()
    {
        SettingsPanel.SetActive(false);
        Menu.SetActive(true);
    }

    public void YesRate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.farming.simulator3D");
        RateUspanel.SetActive(false);
        Menu.SetActive(true);

    }
    public void RateNo()
    {
        RateUspanel.SetActive(false);
        Menu.SetActive(true);

    }
    public void RateUS()
    {
        RateUspanel.SetActive(true);
        Menu.SetActive(false);
    }

    public void More()
    {
        MorePanel.SetActive(true);
        Menu.SetActive(false);
    }
    public void Yesmore()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Publisher&hl=en");
        MorePanel.SetActive(false);
        Menu.SetActive(true);

    }
    public void NoMore()
    {
        MorePanel.SetActive(false);
        Menu.SetActive(true);
    }
    public void QuitALL()
    {
        // Application.Quit has no effect in the editor. Yesquit below does the same thing.
        Application.Quit();
    }
        public void Yesquit()
    {
        Application.Quit();
    }
}
