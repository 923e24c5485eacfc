/*
 * Drives the main menu's screen flow: main menu, level select, weapon select and store are panels
 * in the UI array, and only one of the first three is normally active at a time. Awake and Start
 * restore the chosen level from Level_Changer statics and PlayerPrefs, seed default unlock keys,
 * and either show the main menu or reopen level select. Button handlers then move forward through
 * level and weapon checks until the Gameplay scene loads. Update maps Escape to closing the
 * topmost popup or stepping back one screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Handles the select level, select weapon and exit game.
/// can be shortcut by press Esc && Back Key
/// </summary>
public class UI_Handler : MonoBehaviour
{
    //inspector values
    public GameObject[] UI;
    //=================================================
    public Button[] LevelDefault;
    //=================================================
    public GameObject exitDialog, mask;
    //=================================================
    public GameObject loadingImage;
    //=================================================
    public GameObject lockPanel;
    public GameObject weaponlockPanel;
    //=================================================
    public GameObject outOfCash;
    //=================================================
    public GameObject Removeaddbutton;
    //=================================================
    public static string UnlockedLevels = "unlockedlevel";
    /// <summary>
    /// Holds a count rather than an index: level N is playable only while N is below this value, so
    /// the seeded value 1 opens level 0 alone.
    /// </summary>
    public static string UnlockedWeapons = "unlockedweapon";
    /// <summary>
    /// These names are themselves PlayerPrefs keys, looked up by the weapon index in
    /// Level_Changer.weapons, so that index must stay within 0 to 3.
    /// </summary>
    public static string[] UnlockWeapons = { "pistol", "shotgun", "rifle", "sniper" };
    public static string moneyTotal = "moneyTotal";
    /// <summary>
    /// Static, so it keeps its value across reloads of the menu scene within one run.
    /// </summary>
    public static bool firstTime = false;
    //=================================================
    int last_level = 0;
    //=================================================
    private void Awake()
    {
        // Without the level-selection flag the menu starts fresh, so the level, weapon and stored
        // LevelNo all go back to 0.
        if (!Level_Changer.levelslection)
        {
            Level_Changer.levels = 0;
            Level_Changer.weapons = 0;
            PlayerPrefs.SetInt("LevelNo", 0);
        }
        // Mirrors the current level into last_level and LevelNo so that highlighting in
        // Onlevel_click and OnPlayClicked starts from the right entry.
        last_level = Level_Changer.levels;
        PlayerPrefs.SetInt("LevelNo", last_level);
        MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.TOP_CENTER);
        MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);
        if (!firstTime)
        {
            firstTime = true;

        }

        GoogleAnalytics.instance.SendlogForView(GameAnalytics_Views.MENU_SCREEN);
    }
    //================================================
    void Start()
    {

        exitDialog.SetActive(false);
        loadingImage.SetActive(false);
        if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs, 0) == 1)
        {
            Removeaddbutton.SetActive(false);
        }

        // Seeds first-run defaults: one unlocked level and the pistol, the first weapon name,
        // marked as owned.
        if (PlayerPrefs.GetInt(UnlockedLevels, 0) == 0)
        {
            PlayerPrefs.SetInt(UnlockedLevels, 1);
        }
        if (PlayerPrefs.GetInt(UnlockedWeapons, 0) == 0)
        {
            PlayerPrefs.SetInt(UnlockedWeapons, 1);
        }

        if (PlayerPrefs.GetInt(UnlockWeapons[0], 0) == 0)
        {
            PlayerPrefs.SetInt(UnlockWeapons[0], 1);
        }
        if (PlayerPrefs.GetInt(moneyTotal, 0) == 0)
        {
            PlayerPrefs.SetInt(moneyTotal, 0);

        }
        // With the flag set, the menu jumps straight to level select. Passing false skips the
        // interstitial ad, and the flag is cleared so this happens only once.
        if (!Level_Changer.levelslection)
        {
            print("Main Menu 1");
            UI[0].SetActive(true);
        }
        else
        {
            OnPlayClicked(false);
            print("Level Selection 2");
            UI[0].SetActive(false);
            UI[1].SetActive(true);
            LevelDefault[Level_Changer.levels].Select();
            Level_Changer.levelslection = false;
        }
        MoPubAds.showBanner();


        // Resets the time scale to 1 so the menu runs at normal speed whatever value it had when
        // the scene loaded.
        Time.timeScale = 1;

    }
    //==============================================
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            // Escape closes popups first, in this order: out of cash, weapon lock, then level
            // lock. Only when none is open does it act on the current screen.
            if (outOfCash.activeInHierarchy)
            {

                outOfCash.SetActive(false);
            }
            else if (weaponlockPanel.activeInHierarchy)
            {
                weaponlockPanel.SetActive(false);
            }
            else if (lockPanel.activeInHierarchy)
            {
                lockPanel.SetActive(false);
            }

            else if (UI[0].activeInHierarchy)
            {
                print("In exit");
                exitDialog.SetActive(true);
                mask.SetActive(true);
            }
            else if (UI[1].activeInHierarchy && !lockPanel.activeInHierarchy)
            {
                OnBackLevelClicked();

            }
            else if (UI[2].activeInHierarchy && !weaponlockPanel.activeInHierarchy && !outOfCash.activeInHierarchy)
            {
                OnWeapon_back();
            }
            // Runs on every Escape press, whichever branch was taken above.
            MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
        }
    }
    //===============================================
    public void OnPlayClicked(bool play)
    {
        UI[0].SetActive(false);
        UI[1].SetActive(true);
        // Highlights the last chosen level's button so keyboard or controller focus starts there.
        LevelDefault[last_level].Select();

        if (play)
        {
            MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
        }
    }
    //================================================
    public void Onlevel_click(int level)
    {
        // Assumes child 2 of the level screen holds one entry per level in level order, each with
        // a marker at child 0. For example, with last_level 0 and level 3 clicked, the marker on
        // entry 0 turns off and the one on entry 3 turns on.
        UI[1].transform.GetChild(2).GetChild(last_level).GetChild(0).gameObject.SetActive(false);
        Level_Changer.levels = level;
        PlayerPrefs.SetInt("LevelNo", level);
        UI[1].transform.GetChild(2).GetChild(level).GetChild(0).gameObject.SetActive(true);
        last_level = level;
    }
    //==============================================
    public void OnBackLevelClicked()
    {
        UI[1].SetActive(false);
        UI[0].SetActive(true);
    }
    //=============================================
    public void Onlevel_select()
    {
        // For example, with UnlockedLevels at 2, levels 0 and 1 open weapon select and level 2
        // shows the lock panel. A negative level passes the first test but fails the second, so
        // nothing happens.
        if (Level_Changer.levels < PlayerPrefs.GetInt(UnlockedLevels))
        {
            if (Level_Changer.levels > -1)
            {
                UI[2].SetActive(true);
                UI[1].SetActive(false);

            }
        }
        else
        {
            lockPanel.SetActive(true);
        }
    }
    //================================================
    public void OnLevelSelect()
    {
        // Reads back the level that Onlevel_click stored in PlayerPrefs.
        Level_Changer.levels = PlayerPrefs.GetInt("LevelNo");
        Debug.Log("on Play is called && loading level :" + PlayerPrefs.GetInt("LevelNo", 0));
        UI[2].SetActive(true);
        UI[1].SetActive(false);
    }
    //================================================

    public void OnWeapon_back()
    {
        UI[1].SetActive(true);
        UI[2].SetActive(false);
    }
    //==============================================

    public void OnWeapon_select()
    {
        bool check = false;
        // Each weapon needs a minimum unlocked-level count. Weapon 0 always passes, since the
        // count set in this class is never negative. Weapon 1 needs more than 2, weapon 2 more
        // than 3 and weapon 3 more than 4. For example, with a count of 4, weapon 2 reaches the
        // third branch and loads, while weapon 3 falls through to the lock panel.
        if (PlayerPrefs.GetInt(UnlockedLevels) >= 0 && Level_Changer.weapons <= 0)
        {


            check = true;
        }
        else if (PlayerPrefs.GetInt(UnlockedLevels) > 2 && Level_Changer.weapons <= 1)
        {

            check = true;

        }
        else if (PlayerPrefs.GetInt(UnlockedLevels) > 3 && Level_Changer.weapons <= 2)
        {


            check = true;

        }
        else if (PlayerPrefs.GetInt(UnlockedLevels) > 4 && Level_Changer.weapons <= 3)
        {


            check = true;

        }
        else
        {

            weaponlockPanel.SetActive(true);

        }
        if (check)
        {

            MoPubAds.hideBanner();
            // The loading image is turned on before the synchronous scene load so that it is
            // visible during the switch.
            loadingImage.SetActive(true);
            SceneManager.LoadScene("Gameplay");
        }
    }
    //======================================================
    public void OnWeaponSelect()
    {
        print("Weapons "+ Level_Changer.weapons);
        print(PlayerPrefs.GetInt(UnlockWeapons[0]));
        // Checks the weapon's own unlock key. Start seeds only the pistol, so the other weapons
        // stay locked until their keys are set to 1.
        if (PlayerPrefs.GetInt(UnlockWeapons[Level_Changer.weapons]) == 1)
        {

            Debug.Log("on Play is called && loading level :" + PlayerPrefs.GetInt("weaponNo", 0));
            MoPubAds.hideBanner();
            loadingImage.SetActive(true);
            SceneManager.LoadScene("Gameplay");
        }
        else
        {
            weaponlockPanel.SetActive(true);
        }

    }
    //==================================================
    public void OnStoreClick()
    {
        // Opens the store panel without hiding the current screen.
        UI[3].SetActive(true);
    }
    //===================================================
    public void OnMoreApps()
    {

        // Opens the developer's store page in the platform's browser or store app.
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games+Studio");
    }
    //===================================================
    public void OnYes()
    {
        Application.Quit();
    }
    //=================================================
    public void OnNo()
    {
        // Undoes both objects that the Escape handler turns on for the exit prompt.
        mask.SetActive(false);
        exitDialog.SetActive(false);
    }
    //================================================
    public void OnOk_Click(GameObject ok)
    {
        // A shared close handler: the button passes in the panel to hide.
        ok.SetActive(false);
    }

}
