/*
 * Runs a level as objectives checked each frame in Update. The player must first get two kills,
 * then reach a waypoint, and then a one-time completion step banks the score. Start places and
 * activates the selected player, camera and UI from the Level_manager on parent. Awake caches the
 * panel that show_objective fills. Kills arrive through the static Level_manager.enemy_killed
 * flag. The second kill starts Do_The_Chase, which spawns enemies five seconds later. add_score
 * shows the running score s, which is added to the saved money total on completion.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class L7script : MonoBehaviour {

	public int startPlayer;
	public int startCamera;

	public GameObject parent;
	public GameObject [] waypoints;

	public bool [] objective;

	public int current_kill;
	public Transform [] enemy;

	public GameObject [] policeMan;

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

		element.transform.position = waypoints [0].transform.position;

		Level_Changer.policeCars = 0;

		policeMan = new GameObject [enemy.Length];

		add_score (0);
	}

	void Update () {
		// Objectives advance only while Level_Changer.time is under this level's limit. After
		// that, levelfailed is set to 2 on every frame.
		if (Level_Changer.time < time_local) {
			if (Time.timeScale != 0) {

				if(!objective [0])
				{
					if (Level_manager.enemy_killed == true) {
						// Clearing the shared flag makes each kill count once. At most one kill is
						// consumed per frame, so current_kill reaches exactly 2.
						Level_manager.enemy_killed = false;
						current_kill += 1;
						add_score (10);
					}

					if (current_kill == 2) 
					{
						objective [0] = true;
						waypoints [0].SetActive (true);

						StartCoroutine (Do_The_Chase (5f));
					}
				}
				else if(!objective[1])
				{
					objective[1] = waypoints[0].GetComponent<Target_Detection_Player>().done;
					if(objective[1])
					{
						show_objective(1);
					}
				}
				else if(lvlcomp == true)
				{
					add_score(500);
					PlayerPrefs.SetInt (UI_Handler.moneyTotal, PlayerPrefs.GetInt (UI_Handler.moneyTotal) + s);
					Debug.Log ("Level Complete");

					GameObject.Find ("Background Music").GetComponent <AudioSource> ().Stop ();

					Level_Changer.LevelComplete = true;

					// Clearing lvlcomp stops the bonus and money deposit from repeating on later
					// frames.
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

		for (int i = 0; i < enemy.Length; i++) {
			// For i+1 = 1 to 6, the prefab indices are 1, 0, 2, 0, 1, 2, so every third spawn uses
			// enemy[2].
			if ((i + 1) % 3 == 0)
				policeMan [i] = Instantiate (parent.GetComponent<Level_manager> ().enemy [2]);
			else if ((i + 1) % 2 == 1)
				policeMan [i] = Instantiate (parent.GetComponent<Level_manager> ().enemy [1]);
			else
				policeMan [i] = Instantiate (parent.GetComponent<Level_manager> ().enemy [0]);

			policeMan [i].transform.position = enemy [i].position;
			policeMan [i].transform.localEulerAngles = enemy [i].localEulerAngles;

			policeMan [i].gameObject.SetActive (true);
		}
	}
}
