/*
 * Runs a chase level as objectives checked in Update. The player reaches a first waypoint, then a
 * second, then escapes the police cars that appear, and then the level completes once. Start
 * positions and activates the selected player, camera and UI from the Level_manager on parent, and
 * it caches the police car prefab. Reaching the second waypoint spawns one car per enemy transform
 * with sirens on. Do_The_Chase turns the sirens off five seconds later. After that, check_Distance
 * updates the cooldown value every frame and reports escape only when all cars are far enough
 * away.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Invector.CharacterController;

public class L8script : MonoBehaviour {

	public int startPlayer;
	public int startCamera;

	public GameObject parent;
	public GameObject [] waypoints;
	public bool [] objective;

	public Transform [] enemy;
	public GameObject [] police;

	GameObject policeCarPrefab;

	public GameObject element;
	public Text score;

	GameObject obj;
	public GameObject UI_mask;
	public float time_local;

	private int s;

	private bool lvlcomp = true;
	private bool lo = true;

	void Awake () {
		obj = parent.GetComponent <Level_manager> ().panels [1];
	}

	// Use this for initialization
	void Start () {
		parent.GetComponent<Level_manager> ().player [startPlayer].transform.position = transform.GetChild (0).transform.position;
		parent.GetComponent<Level_manager> ().player [startPlayer].transform.localEulerAngles = transform.GetChild (0).transform.localEulerAngles;

		parent.GetComponent<Level_manager> ().player_Camera [startPlayer].SetActive (true);
		parent.GetComponent<Level_manager> ().player [startPlayer].SetActive (true);
		parent.GetComponent<Level_manager> ().player_UI [startPlayer].SetActive (true);

		policeCarPrefab = parent.GetComponent<Level_manager> ().policeCar;

		element.transform.position = waypoints [0].transform.position;

		Level_Changer.policeCars = 0;

		police = new GameObject [enemy.Length];

		add_score (0);
	}

	void Update () {
		if (Level_Changer.time < time_local) {
			if (Time.timeScale != 0) {

				if(!objective [0])
				{
					// Each stage reads its waypoint's done flag. Once the flag is true, the next
					// waypoint is activated so it can be reached.
					objective [0] = waypoints [0].GetComponent<Target_Detection> ().done;
					if (objective [0]) {
						add_score (100);

						show_objective (1);

						waypoints [1].SetActive (true);
					}
				}
				else if(!objective[1])
				{
					objective[1] = waypoints[1].GetComponent<Target_Achieve>().done;
					if(objective[1])
					{
						objective[1] = true;

						show_objective (2);

						// Each car takes the position and rotation of enemy[i]. This requires
						// police to have at least enemy.Length slots, as Start allocates.
						for (int i = 0; i < enemy.Length; i++) {
							police [i] = Instantiate(policeCarPrefab);
							police [i].transform.position = enemy [i].position;
							police [i].transform.localEulerAngles = enemy [i].localEulerAngles;
							police [i].GetComponent <CarControllerSight> ().Siren = true;
							police [i].gameObject.SetActive (true);

							transform.root.GetComponent <Level_manager> ().coolDown.gameObject.SetActive (true);
						} 

						StartCoroutine (Do_The_Chase (5f));
					}
				}
				else if(!objective[2])
				{
					// lo starts true, so this stage's first frame only starts Run_For_Your_Life,
					// which clears lo at the end of that frame. Distance checks begin on the next
					// frame.
					if (lo == true) {
						StartCoroutine (Run_For_Your_Life (1f));
					} else {
						objective [2] = check_Distance ();

						if (objective [2] == true) {
							add_score (100);

							for (int i = 0; i < enemy.Length; i++)
								police [i].GetComponent <AudioSource> ().Stop ();
						}
					}
				}
				else if(lvlcomp)
				{
					add_score(500);
					PlayerPrefs.SetInt (UI_Handler.moneyTotal, PlayerPrefs.GetInt (UI_Handler.moneyTotal) + s);
					Debug.Log ("Level Complete");

					GameObject.Find ("Background Music").GetComponent <AudioSource> ().Stop ();

					Level_Changer.LevelComplete = true;

					lvlcomp = false;
				}
			}
		} else {
			Level_Changer.levelfailed = 2;
		}
	}

	public void MissionComplete () {
		add_score(500);

		Debug.Log ("Level Complete");

		parent.GetComponent<Level_manager>().panels[4].gameObject.SetActive (true);
		UI_mask.SetActive (true);

		Time.timeScale = 0;
	}

	void add_score (int sco) {
		s += sco;
		score.GetComponent <Text> ().text = s.ToString();
	}

	void show_objective (int o) {
		obj.transform.GetChild (0).GetComponent<Text> ().text = Level_manager.objective_text [Level_Changer.levels, o];

		obj.SetActive (true);
	}

	IEnumerator Run_For_Your_Life (float time) {
		yield return new WaitForEndOfFrame ();
		lo = false;
	}

	IEnumerator Do_The_Chase (float time) {
		yield return new WaitForSeconds(time);

		for (int i = 0; i < enemy.Length; i++) 
			police [i].GetComponent <CarControllerSight> ().Siren = false;
	}

	bool check_Distance () {
		bool state = false;
	
		int chase = 0;
		float val = 100;

		for (int i = 0; i < police.Length; i++) {
			float c = Vector3.Distance (police [i].transform.position, police [i].GetComponent <CarControllerSight> ().player.transform.position);
			// A car counts as left behind when it is at least 60 units from the player it tracks.
			if (c >= 60)
				chase++;

			val = c < val ? c : val;
		}

		// The nearest distance, capped at 100 by val's start, is scaled by 6/3.6 (about 1.667). A
		// nearest car at 30 gives 50, and the cap gives about 166.7.
		transform.root.GetComponent <Level_manager> ().coolDown.value = (6 / 3.6f) * val;

		// Escape needs every car at 60 or more and sirens off. Do_The_Chase clears all sirens in
		// one loop, so only the last car is checked.
		if(chase >= police.Length && police[police.Length-1].GetComponent <CarControllerSight> ().Siren == false)
			state = true;
		else 
			state = false;
	
		chase = 0;

		return state;
	}
}
