/*
 * Drives the mission by polling in Update: an else-if chain tests the objective flags in order, so
 * each stage is checked only after every earlier flag is true. Stage results come from
 * Target_Achieve, HeliAI and Target_Detection_Player components and from the static
 * Level_manager.enemy_killed flag. add_score keeps the running score in s for the label and, at
 * the end, for the saved money total. The Level_manager on parent supplies the player, prefabs and
 * objective panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level 10 mission: reach waypoint 0, kill the spawned police helicopter, kill `kill` spawned
/// policemen, reach waypoint 1.
/// </summary>
public class L10script : MonoBehaviour {
	public GameObject parent;
	public int startPlayer=0, startCamera=0;
	public GameObject[] waypoints;
	public bool[] objective;
	public int  kill, current_kill;
	public Transform[] enemy;
	public Transform[] enemyCar;
	public GameObject policeHeli;
	private GameObject policeHeliPrefab;
	public GameObject[] policeMan;
	public GameObject element;

	public Text score;
	private GameObject obj;

	/// <summary>
	/// lvlcomp gates the completion block so the bonus and the money save run on one frame only.
	/// </summary>
	bool lvlcomp = true, lo=true;

	public GameObject UI_mask;
	public float time_local;

	int s=0;

	void Awake(){
		obj = parent.GetComponent<Level_manager> ().panels [1];
	}
	
	// Use this for initialization
	void Start () {
		parent.GetComponent<Level_manager> ().player [startPlayer].transform.position = transform.GetChild(0).transform.position;
		parent.GetComponent<Level_manager> ().player [startPlayer].transform.localEulerAngles = transform.GetChild(0).transform.localEulerAngles;
		parent.GetComponent<Level_manager> ().player_Camera [startPlayer].SetActive (true);
		parent.GetComponent<Level_manager> ().player [startPlayer].SetActive (true);
		parent.GetComponent<Level_manager> ().player_UI [startPlayer].SetActive (true);
		policeHeliPrefab = parent.GetComponent<Level_manager> ().policeHeli;
		element.transform.position = waypoints [0].transform.position;
		policeMan = new GameObject[enemy.Length];
		Level_Changer.policeCars = 0;
		add_score (0);
	}
	
	// Update is called once per frame
	void Update () {
		// Objective checks run only while Level_Changer.time is below time_local and timeScale is
		// not 0, so a pause such as the one MissionComplete sets freezes progress.
		if (Level_Changer.time < time_local) {
			if (Time.timeScale != 0) {
				if (!objective [0]) {
					objective [0] = waypoints [0].GetComponent<Target_Achieve> ().done;
					if (objective [0]) {
						add_score (100);
						show_objective(1);
						// Instantiate copies the prefab's active state, so the clone is activated
						// explicitly.
						policeHeli = Instantiate(policeHeliPrefab);
						policeHeli.gameObject.SetActive(true);
					}
				} 
				else if (!objective [1]) {
					objective [1] = policeHeli.GetComponent<HeliAI>().dead;
					if (objective [1]) {
						show_objective(2);
						for(int i=0; i<enemy.Length; i++){
							// Prefab choice cycles with the 1-based slot number: multiples of 3
							// get enemy[2], other odd numbers get enemy[1] and the rest get
							// enemy[0], so six spawn points give 1, 0, 2, 0, 1, 2.
							if((i+1)%3==0){
								policeMan[i] = Instantiate (parent.GetComponent<Level_manager> ().enemy[2]);
							}else if((i+1)%2 == 1){
								policeMan[i] = Instantiate (parent.GetComponent<Level_manager> ().enemy[1]);
							}
							else{
								policeMan[i] = Instantiate (parent.GetComponent<Level_manager> ().enemy[0]);
							}
							policeMan [i].transform.position = enemy [i].position;
							policeMan [i].transform.localEulerAngles = enemy [i].localEulerAngles;
							
							policeMan [i].gameObject.SetActive (true);
							
						}
					}
				}else if (!objective [2]) {
					// The static flag is cleared after reading, so each frame counts at most one
					// kill, and the stage ends only when current_kill equals kill exactly.
					if (Level_manager.enemy_killed) {
						Level_manager.enemy_killed = false;
						current_kill += 1;
						add_score (10);
						
					}
					if (current_kill == kill) {
						objective [2] = true;
						waypoints[1].SetActive(true);
					}
				}else if(!objective[3]){
					objective[3] = waypoints[1].GetComponent<Target_Detection_Player>().done;
					if(objective[3]){
						add_score(100);
						show_objective(1);
					}
				}
				else {
					// Example with kill = 3: 100 + 30 + 100 + 500 = 730 points, added once to the
					// saved money total.
					if (lvlcomp) {
						add_score(500);
						PlayerPrefs.SetInt (UI_Handler.moneyTotal, PlayerPrefs.GetInt (UI_Handler.moneyTotal) + s);
						Debug.Log ("Level Complete");
						GameObject.Find("Background Music").GetComponent<AudioSource>().Stop();
						Level_Changer.LevelComplete=true;
						lvlcomp = false;
					}
				}
			}
		} else {
			// Once time_local is reached the level fails as "Time UP", on every frame.
			Level_Changer.levelfailed = 2;
		}
	}

	/// <summary>
	/// Adds the completion bonus, shows panel 4 with the UI mask and sets timeScale to 0, which
	/// also stops the objective checks in Update.
	/// </summary>
	public void MissionComplete(){
		add_score(500);

		Debug.Log ("Level Complete");
		parent.GetComponent<Level_manager>().panels[4].gameObject.SetActive(true);
		UI_mask.SetActive(true);
		Time.timeScale = 0;
	}
	
	void add_score(int sco){
		s += sco;
		score.GetComponent<Text> ().text = s.ToString ();
	}

	void show_objective(int o){
		// The row is the level index from Level_Changer.levels and the column is the objective
		// step, and both must stay inside the 10 by 3 table.
		obj.transform.GetChild (0).GetComponent<Text> ().text = Level_manager.objective_text [Level_Changer.levels,o];
		obj.SetActive (true);
	}

	IEnumerator Run_For_Your_Life(float time){
		yield return new WaitForEndOfFrame ();
		lo = false;
	}
}
