/*
 * Level-select screen that unlocks buttons from saved progress, highlights the clicked level and
 * launches gameplay with it. The selection is stored in PlayerPrefs "LevelNo" as a 0-based sibling
 * index, and OnPlay hands that value to Level_Changer.levels before loading "Gameplay".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class UI_LevelManager_Templete1 : MonoBehaviour {

	public UI_Handler handler;
	public GameObject lockedPanel;

	public Sprite[] NormalImages;
	public Sprite[] PressedImages;
	
	public GameObject[] levelNumbers;

	void OnEnable()
	{
		setDefaultLevel();
	}

	/// <summary>
	/// Hides the lock overlay (first child) of the first UnlockedLevels buttons, so levelNumbers
	/// needs at least that many entries.
	/// </summary>
	void setDefaultLevel()
	{
		if(PlayerPrefs.GetInt ("LevelNo" , 0) == 0)
		{
		    PlayerPrefs.SetInt ("LevelNo" , 0);	
		}
		Debug.Log ("Unlocked level are :" + PlayerPrefs.GetInt (UI_Handler.UnlockedLevels));
		if(PlayerPrefs.GetInt("LevelNo") <= PlayerPrefs.GetInt(UI_Handler.UnlockedLevels))
		{
			for(int i = 0; i< PlayerPrefs.GetInt(UI_Handler.UnlockedLevels) ; i++)
			{
				print ("Unlocked "+ i );
				levelNumbers[i].transform.GetChild(0).gameObject.SetActive(false);
			}
		}
	}

    
	/// <summary>
	/// NormalImages and PressedImages are indexed in parallel with button positions. For example,
	/// with 3 levels unlocked, clicking index 2 stores LevelNo 2, while clicking index 3 opens
	/// lockedPanel.
	/// </summary>
	public void GetlevelSetImage(Image ClickedImage)
	{
		for (int i = 0; i<levelNumbers.Length; i++) {
			levelNumbers[i].GetComponent<Image>().sprite = NormalImages[i];
		}
		print ("Index" + ClickedImage.transform.GetSiblingIndex());
		if (ClickedImage.transform.GetSiblingIndex()<PlayerPrefs.GetInt(UI_Handler.UnlockedLevels))
		{
			PlayerPrefs.SetInt("LevelNo", ClickedImage.transform.GetSiblingIndex());
			ClickedImage.sprite=PressedImages[PlayerPrefs.GetInt("LevelNo")];
		}
		else
		{
			lockedPanel.SetActive(true);
		}
	}
	
	public void OnOK()
	{
		lockedPanel.SetActive(false);
	}
	public void OnBack()
	{
		Debug.Log ("on Back is called");
	}
	
	public void OnPlay()
	{
		Level_Changer.levels  = PlayerPrefs.GetInt("LevelNo");
		Debug.Log ("on Play is called && loading level :" + PlayerPrefs.GetInt("LevelNo",0));
        MoPubAds.hideBanner();
        SceneManager.LoadScene("Gameplay");
	}
}
