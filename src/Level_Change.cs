/*
 * Runs the level scene around the per-level scripts. Awake and Start hide both player rigs,
 * activate only the child matching the static levels index, and pause behind the first-help or
 * objective panel. Each unpaused frame, Update refreshes the shared timer, shows the failure panel
 * for any levelfailed code the level scripts set, and toggles pause on Escape. When LevelComplete
 * is raised it updates the unlock count, may prompt for a rating, and shows the completion panel.
 * Static fields carry levels, weapons and flags across scene loads, and the button handlers switch
 * panels, time scale and scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level_Change : MonoBehaviour {

	/// <summary>
	/// Index of the level child to activate; being static, it survives scene loads, and
	/// OnNextCLilck raises it up to 9.
	/// </summary>
	public static int levels=0;
	
	/// <summary>
	/// Written by timeManager each unpaused frame and compared by the level scripts with their
	/// time_local.
	/// </summary>
	public static float time;
	public static bool levelslection=false;
	/// <summary>
	/// Cached in Awake from the Level_manager on this same object, which must therefore exist
	/// there.
	/// </summary>
	GameObject[] player, player_UI, player_Camera, panels;
	public GameObject[] removeaddbuttons;
	public GameObject Weapon, element;

	public GameObject Obj_Text;
	public Text Map_text;
	public Text Level_Name;
	public Text timeText;
	public GameObject mask;
	public static bool LevelComplete=false;
	/// <summary>
	/// -1 means nothing to report; Update maps 0, 1 and 2 to "Player Died", "Out Of Ammo" and "Time
	/// UP".
	/// </summary>
	public static int levelfailed = -1;
	public int level;

	/// <summary>
	/// Handed to PlayerWeapons.firstWeapon in Start.
	/// </summary>
	public static int weapons=2;

	/// <summary>
	/// PlayerPrefs keys for the rating counter, the rated flag and whether first help was shown.
	/// </summary>
	public static string rateus="rateus";
	public static string isRated = "israted";
	public static string firstHelp = "firsthelp";

	// Use this for initialization
	void Awake () {
		// Statics outlive scene reloads, so a failure code or time left from the last run would
		// otherwise fire at once.
		levelfailed = -1;
		time = 0;
		player = GetComponent<Level_manager> ().player;
		player_UI = GetComponent<Level_manager> ().player_UI;
		player_Camera = GetComponent<Level_manager> ().player_Camera;
		panels = GetComponent<Level_manager> ().panels;

		// Indices 0 and 1 are used, so each rig array needs at least two entries.
		for (int a=0; a<2; a++) {
			player [a].SetActive (false);
			player_UI [a].SetActive (false);
			player_Camera [a].SetActive (false);
		}
		element.SetActive (false);
		MoPubAds.loadAd (MoPubAds._interstitialOnGpEndId);
	}

	void Start(){
		if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs, 0) == 1) {
			removeaddbuttons [0].SetActive (false);
			removeaddbuttons [1].SetActive (false);
		}
		for (int a=0; a<2; a++) {
			player [a].SetActive (false);
			player_UI [a].SetActive (false);
			player_Camera [a].SetActive (false);
		}
		element.SetActive (false);
		// Expects ten children; only the one equal to levels is shown, and a levels value outside
		// 0 to 9 leaves them all hidden.
		for (int a=0; a<10; a++) {
			if (a == levels) {
				transform.GetChild (levels).gameObject.SetActive (true);
				
				Weapon.GetComponent<PlayerWeapons> ().firstWeapon = weapons;
				
				// On the first run only the help panel (panel 5) opens; OK_run later leads to the
				// objective panel.
				if(PlayerPrefs.GetInt(firstHelp, 0)==0)
				{
					panels [5].SetActive (true);
				} 
				else{
				
					Obj_Text.transform.GetChild (0).GetComponent<Text> ().text = Level_manager.objective_text [a, 0] + "\n" + Level_manager.objective_text [a, 1] + "\n" + Level_manager.objective_text [a, 2] + "\n";
					Map_text.text = Level_manager.objective_text [a, 0] + "\n" + Level_manager.objective_text [a, 1] + "\n" + Level_manager.objective_text [a, 2] + "\n";
					Level_Name.text = "Level No "+(levels+1);
					panels [0].SetActive (true);
				}
				// Both paths pause until a button handler restores the time scale.
				Time.timeScale = 0;
				mask.SetActive (true);
			} 
			else {
				transform.GetChild (a).gameObject.SetActive (false);
			}
		}
	} 
	
	// Update is called once per frame
	void Update () {
		// Failure handling, the timer and Escape run only while unpaused; showing the failure
		// panel pauses, so each code is handled once.
		if (Time.timeScale != 0) {
			timeManager();
			if (levelfailed > -1) {
				mask.SetActive (true);
				GameObject.Find ("Background Music").GetComponent<AudioSource> ().Stop ();
				if (levelfailed == 0) {
					panels [3].transform.GetChild (1).GetComponent<Text> ().text = "Player Died";
					panels [3].SetActive (true);
					Time.timeScale = 0;
				} else if (levelfailed == 1) {
					panels [3].transform.GetChild (1).GetComponent<Text> ().text = "Out Of Ammo";
					panels [3].SetActive (true);
					Time.timeScale = 0;
				} else if (levelfailed == 2) {
					panels [3].transform.GetChild (1).GetComponent<Text> ().text = "Time UP";
					panels [3].SetActive (true);
					Time.timeScale = 0;
				}
				// Also cleared for codes above 2, which darken the screen and stop music without
				// showing a panel.
				levelfailed = -1;
				MoPubAds.showBanner();
				MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
			}
			
			// Escape toggles the pause panel, matching OnPauseClick but leaving the music alone.
			if (Input.GetKeyDown (KeyCode.Escape)) {
				if (!panels [2].activeInHierarchy){
					panels [2].SetActive (true);
					Time.timeScale=0;
					mask.SetActive(true);
				}
				else{
					panels[2].SetActive(false);
					Time.timeScale=1;
					mask.SetActive(false);
				}
			}
		}
		// Checked even while paused, so the flag is still handled after the rating panel pauses
		// the game.
		if (LevelComplete) {
			// Advances only when the stored count equals levels + 1: for example, finishing level
			// index 2 with 3 stored gives 4, while replaying index 0 leaves it. Because of this
			// equality, repeats on later frames add nothing.
			if (PlayerPrefs.GetInt (UI_Handler.UnlockedLevels) == levels+1) {
				PlayerPrefs.SetInt (UI_Handler.UnlockedLevels, PlayerPrefs.GetInt (UI_Handler.UnlockedLevels) + 1);
			}			
			// After at least two unrated completions, the rating panel opens and the counter is
			// reset to 0, so it does not reopen on the next frame.
			if(PlayerPrefs.GetString(isRated, "no")!="yes" && PlayerPrefs.GetInt(rateus)>=2){
				print ("RateUS");
				panels [6].gameObject.SetActive (true);
				mask.SetActive(true);
				Time.timeScale=0;
				PlayerPrefs.SetInt(rateus,0);
			}
			// While the rating panel is open, LevelComplete stays true and this block repeats each
			// frame until the panel closes.
			if (!panels [6].activeInHierarchy) {
				LevelComplete = false;
				print ("LevelCompleteDialog");
				if (PlayerPrefs.GetString (isRated, "no") != "yes") {
					PlayerPrefs.SetInt(rateus,PlayerPrefs.GetInt(rateus,0)+1);
				}
				panels [4].gameObject.SetActive (true);
				mask.SetActive(true);
				Time.timeScale=0;
			}
		}
	}


	/// <summary>
	/// Cycles level from 0 to 9 and back to 0, hides both rigs and element, then shows only that
	/// child.
	/// </summary>
	public void add_level(){
		print (level);
		level++;
		if (level >= 10) {
			level=0;
		}
		print (level);
		for (int a=0; a<2; a++) {
			player [a].SetActive (false);
			player_UI [a].SetActive (false);
			player_Camera [a].SetActive (false);
		}
		element.SetActive (false);
		// All ten level children are hidden before the chosen one is shown.
		for (int b=0; b<10; b++) {
			transform.GetChild (b).gameObject.SetActive (false);
		}
		transform.GetChild (level).gameObject.SetActive (true);
	}

	void timeManager(){
		time = Time.timeSinceLevelLoad;
		// For example, 125.37 s gives minutes 2, sec 5 and milli 37, displayed as "2:5:37" with no
		// zero padding.
		int minutes = (int)Mathf.Floor(time / 60f);
		int sec = (int)time % 60;
		int milli = (int)(time * 100) % 100;
		
		timeText.text = minutes + ":" + sec + ":" + milli;
	}

	/// <summary>
	/// On first run it replaces the help dialog with the objective panel and records firstHelp;
	/// later presses close the dialog and resume play.
	/// </summary>
	public void OK_run(GameObject diag){//first time help
		if (PlayerPrefs.GetInt (firstHelp, 0) == 0) {
			diag.SetActive (false);
			Obj_Text.transform.GetChild (0).GetComponent<Text> ().text = Level_manager.objective_text [0, 0] + "\n" + Level_manager.objective_text [0, 1] + "\n" + Level_manager.objective_text [0, 2] + "\n";
			Map_text.text = Level_manager.objective_text [0, 0] + "\n" + Level_manager.objective_text [0, 1] + "\n" + Level_manager.objective_text [0, 2] + "\n";
			Level_Name.text = "Level No "+(levels+1);
			panels [0].SetActive (true);
			PlayerPrefs.SetInt (firstHelp, 1);
		} else {
			diag.SetActive (false);
			mask.SetActive (false);
			Time.timeScale = 1;
			MoPubAds.hideBanner();
		}
	}
	
	/// <summary>
	/// Pausing also stops the music, and resuming restarts it.
	/// </summary>
	public void OnPauseClick(){
		if (!panels [2].activeInHierarchy){
			GameObject.Find("Background Music").GetComponent<AudioSource>().Stop();
			panels [2].SetActive (true);
			Time.timeScale=0;
			mask.SetActive(true);
		}
		else{
			panels[2].SetActive(false);
			Time.timeScale=1;
			mask.SetActive(false);
						GameObject.Find ("Background Music").GetComponent<AudioSource> ().Play ();
		}
	}

	/// <summary>
	/// Same toggle for the help panel, and it shows the banner in both directions.
	/// </summary>
	public void OnHelpClick(){
		if (!panels [5].activeInHierarchy) {
			GameObject.Find ("Background Music").GetComponent<AudioSource> ().Stop ();
			panels [5].SetActive (true);
			Time.timeScale = 0;
			mask.SetActive (true);
		} else {
			panels [5].SetActive (false);
			Time.timeScale = 1;
			mask.SetActive (false);
			GameObject.Find ("Background Music").GetComponent<AudioSource> ().Play ();
		}
		MoPubAds.showBanner ();
	}
	
	public void OnResumeClick(){
		panels[2].SetActive(false);
		GameObject.Find ("Background Music").GetComponent<AudioSource> ().Play ();
		Time.timeScale=1;
		mask.SetActive(false);
		MoPubAds.hideBanner();
	}
	
	public void OnRestartClick(bool ad){
		if (ad) {
			Debug.Log ("Restart Add");
			MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
		}
		// Reloads the "Starting" scene; Awake then resets time and levelfailed.
		SceneManager.LoadScene ("Starting");
		MoPubAds.hideBanner();
	}
	
	public void OnMainMenuClick(bool ad){
		if (ad) {
			Debug.Log ("MainMenu Add");
			MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
		}
		SceneManager.LoadScene ("MainMenu");
		MoPubAds.showBanner();
	}

	/// <summary>
	/// levels stops at 9 because of the cap, and levelslection is left set for the main menu scene.
	/// </summary>
	public void OnNextCLilck(){
		levelslection = true;
		if (levels+1 < 10) {
			levels+=1;
		}
		SceneManager.LoadScene ("MainMenu");
		MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
	}

	public void OnFeedback_Cick(){
		AGameUtils.SendFeedbackMail ();
	}

	public void OnReview_Cick(){
		AGameUtils.rateUsLink ();
		// Marks the game as rated, which stops further rating prompts and counter increments.
		PlayerPrefs.SetString (isRated, "yes");
	}
}
