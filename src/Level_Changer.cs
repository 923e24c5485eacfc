/*
 * Runs the police gameplay scene from its root. Awake copies the rigs, UIs, cameras and panels
 * from Level_manager on the same object and hides them. Start activates the mission child chosen
 * by the static levels, sets the first weapon, shows the objectives and freezes time behind the
 * mask. While time runs, Update keeps the clock text, turns a levelfailed code into the Failed
 * panel and toggles pause on Escape. A raised LevelComplete unlocks the next level and shows the
 * rate-us or complete panel. The public statics keep their values across scene loads, and the
 * button handlers pause, resume, restart or leave.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Level_Changer : MonoBehaviour
{
    /// <summary>
    /// A zero-based mission index. Being static, it survives the load from the menu. OnNextCLilck
    /// raises it, but never past 9.
    /// </summary>
    public static int levels;
    public static int weapons;
    public static float time = 0.0f;
    public static bool levelslection;
    /// <summary>
    /// -1 means no failure. 0 is death, 1 out of ammo, 2 time up and 3 busted.
    /// </summary>
    public static int levelfailed = -1;
    public static int policeCars = 0;
    public static bool busted;
    [HideInInspector]
    GameObject[] player;
    GameObject[] player_UI;
    [HideInInspector]
    GameObject[] player_Camera;
    [HideInInspector]
    GameObject[] panels;
    [SerializeField]
    public GameObject[] removeaddbuttons;

    public GameObject Weapon;

    public GameObject element;

    public GameObject Obj_Text;

    public Text Map_text;

    public Text Level_Name;

    public Text timeText;

    public GameObject mask;

    public static bool LevelComplete;

    /// <summary>
    /// Used only by add_level.
    /// </summary>
    public int level;

    /// <summary>
    /// PlayerPrefs keys for the completion counter, the rated flag and the first-help flag.
    /// </summary>
    public static string rateus = "rateus";
    public static string isRated = "israted";
    public static string firstHelp = "firsthelp";
    // Use this for initialization

    void Awake()
    {
        // Statics keep their values across scene loads, so each load resets the failure code and
        // the clock.
        levelfailed = -1;
        time = 0.0f;
        player = GetComponent<Level_manager>().player;
        player_UI = GetComponent<Level_manager>().player_UI;
        player_Camera = GetComponent<Level_manager>().player_Camera;
        panels = GetComponent<Level_manager>().panels;
        for (int i = 0; i < 2; i++)
        {
            player[i].SetActive(false);
            player_UI[i].SetActive(false);
            player_Camera[i].SetActive(false);
        }
        element.SetActive(false);
        busted = false;
        for (int i = 0; i < panels.Length; i++)
        {
            panels[0].SetActive(false);

        }
        // Stores the defaults, so both keys exist from the first run on.
        if (PlayerPrefs.GetInt(rateus, 0) == 0)
        {
            PlayerPrefs.SetInt(rateus, 0);
        }
        if (PlayerPrefs.GetString(isRated, "no") != "yes")
        {
            PlayerPrefs.SetString(isRated, "no");
        }
        MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
    }

    void Start()
    {

		print (levels);

        // With the remove-ads preference at 1, both remove-ads buttons are hidden.
        if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs, 0) == 1)
        {
            removeaddbuttons[0].SetActive(false);
            removeaddbuttons[1].SetActive(false);
        }
        for (int i = 0; i < 2; i++)
        {
            player[i].SetActive(false);
            player_UI[i].SetActive(false);
            player_Camera[i].SetActive(false);
        }
        element.SetActive(false);
        // Only i==levels does anything. A levels value outside 0..9 activates no mission and
        // leaves time running.
        for (int i = 0; i < 10; i++)
        {
            if (i == levels)
            {
                transform.GetChild(levels).gameObject.SetActive(true);
                print("Weapon " + (weapons + 1));
                // weapons is zero-based while firstWeapon is one-based, so weapons 0 gives
                // firstWeapon 1.
                Weapon.GetComponent<PlayerWeapons>().firstWeapon = weapons + 1;
                PlayerPrefs.SetInt(firstHelp, 1);
                if (PlayerPrefs.GetInt(firstHelp, 0) == 0)
                {
                    panels[5].SetActive(true);
                }
                else
                {
                    // Joins the three objective lines of row i, each ending in a newline, into the
                    // label under Objectives.
                    Obj_Text.transform.GetChild(0).GetComponent<Text>().text = Level_manager.objective_text[i, 0] + "\n" + Level_manager.objective_text[i, 1] + "\n" + Level_manager.objective_text[i, 2] + "\n";
                    panels[0].SetActive(true);
                }
                print("Time scale");
                // Time stays frozen until OK_run sets the scale back to 1.
                Time.timeScale = 0f;
                mask.SetActive(true);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // While time is frozen, the clock, failure handling and Escape are all skipped. The
        // completion check below still runs.
        if (Time.timeScale != 0f)
        {
            timeManager();
            if (levelfailed > -1)
            {
                print("LevelFailed " + levelfailed);
                mask.SetActive(true);
                GameObject.Find("Background Music").GetComponent<AudioSource>().Stop();
                if (levelfailed == 0)
                {
                    // Child 2 of the Failed panel is the reason label. A code above 3 shows no
                    // panel, but it still stops the music, shows the mask and resets the code.
                    panels[3].transform.GetChild(2).GetComponent<Text>().text = "Player Died";
                    panels[3].SetActive(true);
                    Time.timeScale = 0f;
                }
                else if (levelfailed == 1)
                {
                    panels[3].transform.GetChild(2).GetComponent<Text>().text = "Out Of Ammo";
                    panels[3].SetActive(true);
                    Time.timeScale = 0f;
                }
                else if (levelfailed == 2)
                {
                    panels[3].transform.GetChild(2).GetComponent<Text>().text = "Time UP";
                    panels[3].SetActive(true);
                    Time.timeScale = 0f;
                }
                else if (levelfailed == 3)
                {
                    panels[3].transform.GetChild(2).GetComponent<Text>().text = "Busted";
                    panels[3].SetActive(true);
                    Time.timeScale = 0f;
                }

                // Reset so that each failure is shown only once.
                levelfailed = -1;
                MoPubAds.showBanner();
                MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);

            }
            // Escape toggles pause. Unlike OnPauseClick, it leaves the music alone.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (!panels[2].activeInHierarchy)
                {
                    panels[2].SetActive(true);
                    Time.timeScale = 0f;
                    mask.SetActive(true);
                }
                else
                {
                    panels[2].SetActive(false);
                    Time.timeScale = 1f;
                    mask.SetActive(false);
                }
            }
        }
        if (LevelComplete)
        {
            // Unlocks only when this is the newest level. With levels 2 and 3 unlocked, the count
            // becomes 4, while replaying an older level changes nothing.
            if (PlayerPrefs.GetInt(UI_Handler.UnlockedLevels) == levels + 1)
            {
                PlayerPrefs.SetInt(UI_Handler.UnlockedLevels, levels + 2);
            }
            // After two or more counted completions of a player who has not rated, the rate-us
            // panel opens and the counter restarts.
            if (PlayerPrefs.GetString(isRated, "no") != "yes" && PlayerPrefs.GetInt(rateus) >= 2)
            {
                print("RateUS");
                panels[6].gameObject.SetActive(true);
                mask.SetActive(true);
                Time.timeScale = 0f;
                PlayerPrefs.SetInt(rateus, 0);
            }
            // While the rate-us panel is open, LevelComplete stays true and this check repeats
            // every frame. The complete dialog appears only once that panel is closed.
            if (!panels[6].activeInHierarchy)
            {

                LevelComplete = false;
                print("LevelCompleteDialog");
                if (PlayerPrefs.GetString(isRated, "no") != "yes")
                {
                    PlayerPrefs.SetInt(rateus, PlayerPrefs.GetInt(rateus, 0) + 1);
                }
                panels[4].gameObject.SetActive(true);
                mask.SetActive(true);
                Time.timeScale = 0f;
            }
        }
    }
    /// <summary>
    /// Steps the inspector field level through 0–9 and wraps to 0; all ten level children are turned
    /// off before the new one is shown.
    /// </summary>
    public void add_level()
    {
        print(level);
        level++;
        if (level >= 10)
        {
            level = 0;
        }
        print(level);
        for (int i = 0; i < 2; i++)
        {
            player[i].SetActive(false);
            player_UI[i].SetActive(false);
            player_Camera[i].SetActive(false);
        }
        element.SetActive(false);
        for (int i = 0; i < 10; i++)
        {
            // Switches off children 0..9, so the ten missions must be the first ten children.
            transform.GetChild(i).gameObject.SetActive(false);
        }
        transform.GetChild(level).gameObject.SetActive(true);
    }
    void timeManager()
    {
        // Minutes and seconds are not zero-padded, so 125.7 seconds shows as "2:5".
        time = Time.timeSinceLevelLoad;
        int minutes = (int)Mathf.Floor(time / 60);
        int seconds = (int)(time % 60);

        timeText.text = minutes + ":" + seconds;
    }

    /// <summary>
    /// With firstHelp at 0, OK hides the dialog and writes row 0 of the objectives and the level
    /// name (levels 4 gives "Level No 5"). It then shows the objectives panel and sets firstHelp,
    /// so the next OK resumes play. Otherwise OK hides the dialog, clears the mask and restores
    /// time.
    /// </summary>
    public void OK_run(GameObject diag)
    {
        print("OK");
        
            if (PlayerPrefs.GetInt(firstHelp, 0) == 0)
            {
                diag.SetActive(false);
                Obj_Text.transform.GetChild(0).GetComponent<Text>().text = Level_manager.objective_text[0, 0] + "\n" + Level_manager.objective_text[0, 1] + "\n" + Level_manager.objective_text[0, 2] + "\n";
                Map_text.text = Level_manager.objective_text[0, 0] + "\n" + Level_manager.objective_text[0, 1] + "\n" + Level_manager.objective_text[0, 2] + "\n";
                Level_Name.text = "Level No " + (levels + 1);
                panels[0].SetActive(true);

                PlayerPrefs.SetInt(firstHelp, 1);
            }
            else
            {
                diag.SetActive(false);
                mask.SetActive(false);
                Time.timeScale = 1f;
                MoPubAds.hideBanner();
            }
    }

    public void OnPauseClick()
    {
        // Pausing also stops the music, found by name, and resuming restarts it.
        if (!panels[2].activeInHierarchy)
        {
            GameObject.Find("Background Music").GetComponent<AudioSource>().Stop();
            panels[2].SetActive(true);
            Time.timeScale = 0f;
            mask.SetActive(true);
        }
        else
        {
            panels[2].SetActive(false);
            Time.timeScale = 1f;
            mask.SetActive(false);
            GameObject.Find("Background Music").GetComponent<AudioSource>().Play();
        }
    }

    public void OnHelpClick()
    {
        // Toggles the help panel and the music. The banner is shown in both directions.
        if (!panels[5].activeInHierarchy)
        {
            GameObject.Find("Background Music").GetComponent<AudioSource>().Stop();
            panels[5].SetActive(true);
            Time.timeScale = 0f;
            mask.SetActive(true);
        }
        else
        {
            panels[5].SetActive(false);
            Time.timeScale = 1f;
            mask.SetActive(false);
            GameObject.Find("Background Music").GetComponent<AudioSource>().Play();
        }
        MoPubAds.showBanner();

    }

    public void OnResumeClick()
    {
        panels[2].SetActive(false);
        GameObject.Find("Background Music").GetComponent<AudioSource>().Play();
        Time.timeScale = 1f;
        mask.SetActive(false);
        MoPubAds.hideBanner();
    }

    public void OnRestartClick(bool ad)
    {
        // Reloads the police gameplay scene. The flag decides whether an interstitial ad is shown
        // as well.
        SceneManager.LoadScene("Gameplay");
        if (ad)
        {
            Debug.Log("Restart Add");
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        }
        MoPubAds.hideBanner();
    }

    public void OnMainMenuClick(bool ad)
    {
        SceneManager.LoadScene("MainMenuPolice");
        if (ad)
        {
            Debug.Log("MainMenu Add");
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        }
        MoPubAds.showBanner();

    }

    public void OnNextCLilck()
    {
        // Raises levels unless it is already 9, then returns to the menu with levelslection set.
        levelslection = true;
        if (levels + 1 < 10)
        {
            levels++;
        }
        SceneManager.LoadScene("MainMenuPolice");
    }

    public void OnFeedback_Cick()
    {
        AGameUtils.SendFeedbackMail();
    }

    public void OnReview_Cick()
    {
        AGameUtils.rateUsLink();
        // Marked as rated, so the rate-us panel is not offered again.
        PlayerPrefs.SetString(isRated, "yes");
    }


}
