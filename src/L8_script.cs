/*
 * Polls a three-stage mission each frame through an else-if chain on objective: reach waypoint 0,
 * kill kill enemies, then reach waypoint 1. Waypoint 1 is activated only once the kills are done.
 * Score rises through add_score at each step, and completion is flagged on Level_Change once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class L8_script : MonoBehaviour {
	public int startPlayer = 0;
	public int startCamera = 0;
	public GameObject parent;
	public GameObject[] waypoints;
	public bool[] objective;
	public int current_kill=0, kill=2;
	public GameObject[] enemy;
	public GameObject element;
	
	public Text score;
	private GameObject obj;
	
	public GameObject UI_mask;
	
	private bool lvlcomp=true;
	
	public float time_local=0;
	
	int s=0;
	
	void Awake(){
		obj = parent.GetComponent<Level_manager> ().panels [1];
	}
	
	// Use this for initialization
	void Start () {
		print("war gye bhi");
		parent.GetComponent<Level_manager> ().player [startPlayer].transform.position = transform.GetChild(0).transform.position;
		parent.GetComponent<Level_manager> ().player [startPlayer].transform.localEulerAngles = transform.GetChild(0).transform.localEulerAngles;
		parent.GetComponent<Level_manager> ().player_Camera [startPlayer].SetActive (true);
		parent.GetComponent<Level_manager> ().player [startPlayer].SetActive (true);
		parent.GetComponent<Level_manager> ().player_UI [startPlayer].SetActive (true);
		add_score (0);
	}
	
	// Update is called once per frame
	void Update () {
		// Stages advance only before Level_Change.time reaches time_local and while timeScale is
		// not 0.
		if (Level_Change.time < time_local) {
			if (Time.timeScale != 0) {
				if (!objective [0]) {
					objective [0] = waypoints [0].GetComponent<Target_Detection> ().done;
					if (objective [0]) {
						add_score(100);
						show_objective (1);
					}
				} else if (!objective [1]) {
					// Each detected kill is worth 10, and clearing the static flag limits counting
					// to one kill per frame.
					if (Level_manager.enemy_killed) {
						Level_manager.enemy_killed = false;
						current_kill += 1;
						add_score (10);
						print ("current kill"+ current_kill);
					}
					// This is an equality test, so with the default kill = 2 the stage ends on the
					// second counted kill.
					if (current_kill == kill) {
						objective [1] = true;
						waypoints [1].SetActive (true);
						show_objective(2);
					}
				} else if (!objective [2]) {
					objective [2] = waypoints [1].GetComponent<Target_Detection_Player> ().done;
					if (objective [2]) {
						add_score(100);
					}
				} 
				
				else {
					// With kill = 2 the final score is 100 + 20 + 100 + 500 = 720, and lvlcomp
					// keeps this block to one frame.
					if (lvlcomp) {
						Level_Change.LevelComplete = true;
						add_score (500);
						print ("Level Complete");
						GameObject.Find ("Background Music").GetComponent<AudioSource> ().Stop ();
						lvlcomp = false;
					}
				}
			}
		} else {
			Level_Change.levelfailed = 2;
		}
	}
	
	void add_score(int sco){
		s += sco;
		score.GetComponent<Text> ().text = s.ToString ();
	}
	
	void show_objective(int o){
		obj.transform.GetChild (0).GetComponent<Text> ().text = Level_manager.objective_text [Level_Change.levels,o];
		obj.SetActive (true);
	}
}
