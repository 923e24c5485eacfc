/*
 * Runs a four-weapon shop screen. count picks the shown image and its three spec sliders, lock
 * icons mirror the unlock flags stored in PlayerPrefs, and buying spends the stored money total.
 * Update refreshes the money, price and hint every frame, while OnClickWeaponNext changes the
 * selection and stores it in Level_Changer.weapons.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponSelection : MonoBehaviour {

	public GameObject[] images;
	public GameObject[] locks;
	public Slider[] specs;
	public float[] specs_value;
	public int [] dollar;
	public Text hint;
	public Text price;
	public Text money;
	public GameObject buy;
	public GameObject OutofCash;
	int count;
	// Use this for initialization

	void OnEnable()
	{
		// Each enable refreshes the locks from the flags. A key that was never set reads 0 and
		// shows as locked.
		for(int i=0; i<UI_Handler.UnlockWeapons.Length; i++){
		
			if(PlayerPrefs.GetInt(			UI_Handler.UnlockWeapons[i])==0)
			{locks[i].SetActive(true);}
			else
			{locks[i].SetActive(false);}
		}
	}


	void Start () {

	}

	// Update is called once per frame
	void Update () {
		money.text = PlayerPrefs.GetInt(UI_Handler.moneyTotal).ToString ();
		
		for (int i = 0; i<3; i++)
		{
			// specs_value holds three values per weapon, so weapon 2 reads entries 6, 7 and 8.
			specs[i].value = specs_value[count*3 + i];
		}

		// The price and buy button follow the first active image that is still locked, checked in
		// order 0 to 3.
		if (images[0].activeInHierarchy && PlayerPrefs.GetInt(UI_Handler.UnlockWeapons[0])==0)
		{
			price.text = "$ " + dollar[0].ToString ();
			buy.SetActive (true);
		}
		else if(images[1].activeInHierarchy && PlayerPrefs.GetInt(UI_Handler.UnlockWeapons[1])==0)
		{
			price.text = "$ " + dollar[1].ToString ();
			buy.SetActive (true);
		}

		else if(images[2].activeInHierarchy && PlayerPrefs.GetInt(UI_Handler.UnlockWeapons[2])==0)
		{
			price.text = "$ " + dollar[2].ToString ();
			buy.SetActive (true);
		}

		else if(images[3].activeInHierarchy && PlayerPrefs.GetInt(UI_Handler.UnlockWeapons[3])==0)
		{
			price.text = "$ " + dollar[3].ToString ();
			buy.SetActive (true);
		}

		else
		{
			price.text = string.Empty;
			buy.SetActive (false);
		}

		// A level outside 0..9 keeps the previous hint.
		if (Level_Changer.levels >= 0 && Level_Changer.levels <= 1)
		{
			hint.text = "Select M1911";
		}
				  
		else if (Level_Changer.levels >= 2 && Level_Changer.levels <= 4)
		{
			hint.text = "Use Shotgun for Ease";
		}
		else if(Level_Changer.levels >= 5 && Level_Changer.levels <= 6)
		{
			hint.text = "Use M9 for Ease";
		}
		else if (Level_Changer.levels >= 7 && Level_Changer.levels <= 9)
		{
			hint.text = "Use Sniper for Ease";
		}

	}

	public void OnClickWeaponNext(int i)
	{
		images[count].SetActive(false);
		count+=i;
		print ("before" + count);
		// Wraps around the four weapons. From 0 with i = -1, count becomes 4 + -1 = 3; from 3 with
		// i = 1, it becomes 4 - 4 = 0. Only steps within -4..4 land back in 0..3.
		if(count <0){
			print ("Count" + (4+count));
			count = 4+count;}
		else if(count >3)
		{count-=4;}
		print ("After" + count);
		images[count].SetActive(true);

		for (int i2 = 0; i2<3; i2++)
		{
			specs[i2].value = specs_value[count*3 + i2];
		}
		
		for(int j=0; j<UI_Handler.UnlockWeapons.Length; j++){
			
			if(PlayerPrefs.GetInt(			UI_Handler.UnlockWeapons[j])==0)
			{locks[j].SetActive(true);}
			else
			{locks[j].SetActive(false);}
		}

			if (Level_Changer.levels >= 0 && Level_Changer.levels <= 1)
		{
			hint.text = "Select Gun";
		}
		
		else if (Level_Changer.levels >= 2 && Level_Changer.levels <= 4)
		{
			hint.text = "Use Shotgun for Ease";
		}
		else if(Level_Changer.levels >= 5 && Level_Changer.levels <= 6)
		{
			hint.text = "Use Rifle for Ease";
		}
		else if (Level_Changer.levels >= 7 && Level_Changer.levels <= 9)
		{
			hint.text = "Use Sniper for Ease";
		}


		Level_Changer.weapons = count;
	}

	public void OnClickBuy()
	{
	

	// When the total covers dollar[count], the price is subtracted, the flag is set to 1 and the
	// locks refresh; otherwise the OutofCash panel is shown.
	if (PlayerPrefs.GetInt (UI_Handler.moneyTotal) >=dollar [count]) {
			PlayerPrefs.SetInt (UI_Handler.moneyTotal, PlayerPrefs.GetInt (UI_Handler.moneyTotal) - dollar [count]);
			PlayerPrefs.SetInt (UI_Handler.UnlockWeapons [count], 1);
		
			for(int j=0; j<UI_Handler.UnlockWeapons.Length; j++){
			
			if(PlayerPrefs.GetInt(			UI_Handler.UnlockWeapons[j])==0)
			{locks[j].SetActive(true);}
			else
			{locks[j].SetActive(false);}
		}
		}
		
	else {
			OutofCash.SetActive (true);
		}

	}
}
