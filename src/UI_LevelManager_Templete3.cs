/*
 * Grid level-select screen that shows a clicked level's objective text and lock state, then loads
 * gameplay for the chosen level. Start resets "LevelNo" to 1 and clears the overlays on unlocked
 * buttons. selectLevel records the 1-based level in both levelNumber and PlayerPrefs, and OnSelect
 * reads the button overlay that Start or selectLevel left behind.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LevelManager_Templete3 : MonoBehaviour {

	#region Variables
	
	public GameObject lockedDialog;
	public GameObject Level_Image_Display;
	public GameObject Level_Obj_Text;
	public Sprite[] NormalImages;
	public GameObject[] levelNumbers;

	/// <summary>
	/// Defaults to 1, so calling OnSelect before any click checks the first button's overlay.
	/// </summary>
	int levelNumber = 1;
	/// <summary>
	/// Holds one entry per level, indexed by sibling index, so clicked buttons must sit at sibling
	/// indexes 0 to 9.
	/// </summary>
	string[] obj_Text = new string[10] {"Hello This is level one objectives" , "Hello This is level two objectives" , "Hello This is level three objectives" , "Hello This is level four objectives"
		, "Hello This is level five objectives" , "Hello This is level six objectives" , "Hello This is level seven objectives" , "Hello This is level eight objectives" , "Hello This is level nine objectives"
		, "Hello This is level ten objectives"};

	#endregion

	void Start () {

		PlayerPrefs.SetInt ("LevelNo",1) ;
		if ( PlayerPrefs.GetInt(UI_Handler.UnlockedLevels )== 0) 
		{
			PlayerPrefs.SetInt(UI_Handler.UnlockedLevels , 1);
		}

		// Hides lock overlays of the first UnlockedLevels buttons; levelNumbers needs at least
		// that many entries.
		for(int i=0 ; i< PlayerPrefs.GetInt(UI_Handler.UnlockedLevels ) ; i++)
		{
			levelNumbers[i].transform.GetChild(0).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// For example, clicking the fourth child (sibling index 3) sets levelNumber and LevelNo to 4
	/// and shows obj_Text[3]. With 3 levels unlocked, that button and the display then show their
	/// overlays.
	/// </summary>
	public void selectLevel(Image clickedLevel)
	{
		levelNumber = clickedLevel.transform.GetSiblingIndex()+1;
		PlayerPrefs.SetInt ("LevelNo",levelNumber) ;
		Level_Obj_Text.GetComponent<Text>().text = obj_Text[clickedLevel.transform.GetSiblingIndex()];
		// Locked when levelNumber exceeds UnlockedLevels; the clicked button and the display both show
		// the overlay.
		if(levelNumber <= PlayerPrefs.GetInt(UI_Handler.UnlockedLevels) )
		{
			clickedLevel.rectTransform.GetChild(0).gameObject.SetActive(false);
			Level_Image_Display.transform.GetChild(0).gameObject.SetActive(false);
		}
		else
		{
			clickedLevel.rectTransform.GetChild(0).gameObject.SetActive(true);
			Level_Image_Display.transform.GetChild(0).gameObject.SetActive(true);
		}
	}

	public void OnSelect()
	{
		// The selected button's overlay state decides the lock; levelNumber-1 turns the level back into
		// an index.
		if(levelNumbers[levelNumber-1].transform.GetChild(0).transform.gameObject.activeSelf == false)
		{
			Level_Change.levels = PlayerPrefs.GetInt("LevelNo") - 1;
			Application.LoadLevel("GamePlay") ;
		}
		else
		{
			lockedDialog.SetActive(true);
		}
	}
	
	/// <summary>
	/// Toggles the overlay's Image component, while selectLevel toggles the overlay GameObject
	/// itself.
	/// </summary>
	void LevelLock()
	{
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
	/// Loads the scene at build index 1.
	/// </summary>
	public void OnBack()
	{
		Application.LoadLevel(1) ;
	}
	
	public void OnOK()
	{
		lockedDialog.SetActive(false);
	}

	void ObjectivesText()
	{

	}
}
