/*
 * Runs a three-stage mission polled each frame: reach waypoint 0, which then activates waypoint 1,
 * reach waypoint 1, then kill kill enemies. Each stage is tested only after the previous objective
 * flag is true. Completion sets Level_Change.LevelComplete once and adds the level's only score,
 * 500.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class L7_Script : MonoBehaviour {
	public int startPlayer = 0;
	public int startCamera = 0;
	public GameObject parent;
	public GameObject[] waypoints;
	public bool[] objective;
	public int current_kill=0, kill=1;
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
		parent.GetComponent<Level_manager> ().player [startPlayer].transform.position = transform.GetChild(0).transform.position;
		parent.GetComponent<Level_manager> ().player [startPlayer].transform.localEulerAngles = transform.GetChild(0).transform.localEulerAngles;
		parent.GetComponent<Level_manager> ().player_Camera [startPlayer].SetActive (true);
		parent.GetComponent<Level_manager> ().player [startPlayer].SetActive (true);
		parent.GetComponent<Level_manager> ().player_UI [startPlayer].SetActive (true);
		add_score (0);
	}
	
	// Update is called once per frame
	void Update () {
		// When Level_Change.time reaches time_local, levelfailed is set to 2 on every frame
		// instead of running the stages.
		if (Level_Change.time < time_local) {
			if (Time.timeScale != 0) {
				if (!objective [0]) {
					// done is copied each frame until it turns true, and waypoint 1 stays inactive
					// until then.
					objective [0] = waypoints [0].GetComponent<Target_Detection> ().done;
					if (objective [0]) {
						show_objective (1);
						objective [0] = true;
						waypoints [1].SetActive (true);
					}
				} else if (!objective [1]) {
					objective [1] = waypoints [1].GetComponent<Target_Detection> ().done;
					if (objective [1]) {
						show_objective(2);
					}
				} else if (!objective [2]) {
					// Kills here raise no score, and since the flag is cleared after reading, at
					// most one kill counts per frame.
					if (Level_manager.enemy_killed) {
						Level_manager.enemy_killed = false;
						current_kill += 1;
						print ("current kill"+ current_kill);
					}
					if (current_kill == kill) {
						objective [2] = true;
					}
				} 
				
				else {
					// Example: the score label goes from 0 straight to 500 here, since no earlier
					// stage calls add_score with a nonzero value.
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
		print (Level_Change.levels);
		obj.transform.GetChild (0).GetComponent<Text> ().text = Level_manager.objective_text [Level_Change.levels,o];
		obj.SetActive (true);
	}
}
