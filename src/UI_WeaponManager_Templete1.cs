/*
 * Weapon-select screen built like the level grid. It unlocks weapon buttons from saved progress,
 * highlights the clicked one and stores the 1-based choice in PlayerPrefs "weaponNo". OnPlay
 * passes that number to Level_Changer.weapons without loading a scene.
 */
using UnityEngine;
using UnityEngine.UI;


public class UI_WeaponManager_Templete1 : MonoBehaviour {

	public UI_Handler handler;
	public GameObject lockedPanel;

	public Sprite[] NormalImages;
	public Sprite[] PressedImages;
	
	public GameObject[] WeaponsNumbers;
	
	void Start()
	{
		setDefaultLevel();
	}

	/// <summary>
	/// weaponNo is reset to 1 on each Start, so the unlock loop runs whenever UnlockedWeapons is at
	/// least 1. It clears the overlays of the first UnlockedWeapons entries, so WeaponsNumbers
	/// needs at least that many.
	/// </summary>
	void setDefaultLevel()
	{
		PlayerPrefs.SetInt ("weaponNo" , 1);
		Debug.Log ("Unlocked Weapon are :" + PlayerPrefs.GetInt (UI_Handler.UnlockedWeapons));
		if(PlayerPrefs.GetInt("weaponNo") <= PlayerPrefs.GetInt(UI_Handler.UnlockedWeapons))
		{
			for(int i = 0; i< PlayerPrefs.GetInt(UI_Handler.UnlockedWeapons) ; i++)
			{
                WeaponsNumbers[i].transform.GetChild(0).gameObject.SetActive(false);
			}
		}
	}
    
	public void GetlevelSetImage(Image ClickedImage)
	{
		for (int i = 0; i<WeaponsNumbers.Length; i++) {
			WeaponsNumbers[i].GetComponent<Image>().sprite = NormalImages[i];
		}

		// A weapon is selectable when its 1-based position is within the UnlockedWeapons count.
		if (ClickedImage.transform.GetSiblingIndex()+1 <= PlayerPrefs.GetInt(UI_Handler.UnlockedWeapons))
		{

			// PressedImages uses the 0-based index while weaponNo is stored 1-based. For example,
			// index 2 shows PressedImages[2] and saves 3.
			ClickedImage.sprite=PressedImages[ClickedImage.transform.GetSiblingIndex()] ;
			PlayerPrefs.SetInt("weaponNo", ClickedImage.transform.GetSiblingIndex()+1)  ; 
			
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
		Level_Changer.weapons  = PlayerPrefs.GetInt("weaponNo");
		Debug.Log ("on Play is called && loading level :" + PlayerPrefs.GetInt("weaponNo",0));
	}
}
