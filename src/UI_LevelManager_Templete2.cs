/*
 * Single-display level browser that steps PlayerPrefs "LevelNo" between 1 and 10, shows that
 * level's picture and lock overlay, and loads gameplay when the level is unlocked. Start resets
 * LevelNo to 1 each time. It also sets UnlockedLevels to 1 when none are saved, so level 1 opens
 * unlocked on a fresh install.
 */
using UnityEngine;
using UnityEngine.UI;


public class UI_LevelManager_Templete2 : MonoBehaviour {

	#region Variables

	private int levelIndex ;
	public GameObject lockedDialog;
	public GameObject Level_Image_Display;
	public Sprite[] NormalImages;

	#endregion 

	#region Methods
	/// <summary>
	/// Only hides the overlay. Level_Image_Display keeps the sprite it was given in the scene until
	/// the first OnForward or OnBackward.
	/// </summary>
	void Start () 
	{
		PlayerPrefs.SetInt ("LevelNo",1) ;
		if ( PlayerPrefs.GetInt(UI_Handler.UnlockedLevels )== 0) 
		{
			PlayerPrefs.SetInt(UI_Handler.UnlockedLevels , 1);
		}

		if ( PlayerPrefs.GetInt(UI_Handler.UnlockedLevels) >= PlayerPrefs.GetInt("LevelNo")) 
		{
			Level_Image_Display.transform.GetChild(0).GetComponent<Image>().enabled = false;
		}

	}

	public void OnForward()
	{
		// Caps browsing at 10 levels; levelIndex turns LevelNo into an array index, e.g. LevelNo 4 shows
		// NormalImages[3].
		if(PlayerPrefs.GetInt("LevelNo") < 10 )
		{
			PlayerPrefs.SetInt("LevelNo",PlayerPrefs.GetInt("LevelNo")+1) ;
			levelIndex = PlayerPrefs.GetInt("LevelNo")-1;
			Level_Image_Display.GetComponent<Image>().sprite = NormalImages[levelIndex];
			LevelLock();
		}
	}

	public void OnBackward()
	{
		if( PlayerPrefs.GetInt("LevelNo") > 1 )
		{
			PlayerPrefs.SetInt("LevelNo",PlayerPrefs.GetInt("LevelNo")-1) ;
			levelIndex = PlayerPrefs.GetInt("LevelNo")-1;
			Level_Image_Display.GetComponent<Image>().sprite = NormalImages[levelIndex];
			LevelLock();
        }
	}

	/// <summary>
	/// The unlock state is read from the Image on the scene object named "Level_Locked", which
	/// LevelLock toggles when that object is the display's first child. Level_Change.levels
	/// receives the 0-based index, so LevelNo 3 becomes 2.
	/// </summary>
	public void OnSelect()
	{
		if(GameObject.Find("Level_Locked").GetComponent<Image>().enabled == false)
		{
			Level_Change.levels = PlayerPrefs.GetInt("LevelNo") - 1;
			Application.LoadLevel("GamePlay") ;
		}
        else
        {
			lockedDialog.SetActive(true);
		}
	}

	void LevelLock()
	{
		// The lock overlay is the display's first child, shown when LevelNo exceeds
		// UnlockedLevels.
		if ( PlayerPrefs.GetInt(UI_Handler.UnlockedLevels) >= PlayerPrefs.GetInt("LevelNo")) 
		{
			Level_Image_Display.transform.GetChild(0).GetComponent<Image>().enabled = false;
		}

		else
		{
			Level_Image_Display.transform.GetChild(0).GetComponent<Image>().enabled = true;
		}
	}

	/// <summary>
	/// Loads the scene at build index 1 rather than by name.
	/// </summary>
	public void OnBack()
	{
		Application.LoadLevel(1) ;
	}

	public void OnOK()
	{
		lockedDialog.SetActive(false);
	}
	#endregion
}
