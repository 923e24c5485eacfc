/*
 * Holds the scene references that the level scripts reach through their parent object: players
 * with their UI and cameras, enemy and police prefabs, and UI panels. It also holds two static
 * values those scripts share. Awake fills the objective text table that each level's
 * show_objective reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level_manager : MonoBehaviour {
	public GameObject[] player, player_UI, player_Camera;
	public GameObject [] enemy;
	public GameObject policeCar;
	public GameObject policeHeli;
	public Slider coolDown;
	/// <summary>
	/// Static one-shot kill flag: the level scripts read it in Update and reset it to false after
	/// counting a kill.
	/// </summary>
	public static bool enemy_killed=false;
	public GameObject[] panels;
	/// <summary>
	/// The row is the level index and the column is the objective step (0 to 2), with empty strings
	/// filling steps a level does not use. Because it is static, every script shares this table.
	/// </summary>
	public static string[,] objective_text = new string[10,3];

	void Awake(){
		objective_text [0, 0] = "Go and Get Weapon For Delivery";
		objective_text [0, 1] = "Take The Package To Destination";
		objective_text [0, 2] = "Escape From Police";

		objective_text [1, 0] = "Police Approached You to RoofTop Escape to Destination before Getting Killed";
		objective_text [1, 1] = "";
		objective_text [1, 2] = "";

		objective_text [2, 0] = "Feel Free and Explore The City";
		objective_text [2, 1] = "Escape from Police Cars before Getting BUSTED";
		objective_text [2, 2] = "";

		objective_text [3, 0] = "Drive to Destination";
		objective_text [3, 1] = "Go to Safeplace by Escaping Cops";
		objective_text [3, 2] = "";
		
		objective_text [4, 0] = "Go To Rooftop";
		objective_text [4, 1] = "Kill The Approaching Police Helicopter Before Getting BUSTED";
		objective_text [4, 2] = "";

		objective_text [5, 0] = "Kill Any Two COPS Approaching";
		objective_text [5, 1] = "Go to Hideout";
		objective_text [5, 2] = "";

		objective_text [6, 0] = "Kill The Two Gangster At Your Hideout";
		objective_text [6, 1] = "Escape The COPS to Destination Before Getting Killed";
		objective_text [6, 2] = "";

		objective_text [7, 0] = "Go to Your Bike";
		objective_text [7, 1] = "Go to Bank for Loot!!";
		objective_text [7, 2] = "Escape The Police Cars Before Getting BUSTED";

		objective_text [8, 0] = "Go to a HideOut";
		objective_text [8, 1] = "Kill the Approaching COPS";
		objective_text [8, 2] = "";

		objective_text [9, 0] = "Go To Rooftop";
		objective_text [9, 1] = "Kill Approaching Police Helicopter Before Getting BUSTED";
		objective_text [9, 2] = "Kill Minimum Three COPS before getting BUSTED and Go to Hideout";
	}
	
}
