/*
 * Runs a single kill objective: Update counts kills from the static Level_manager.enemy_killed
 * flag until current_kill reaches kill. It then activates waypoint 0 and, on the next frame, flags
 * the level complete on Level_Change and stops the background music.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class L6_Script : MonoBehaviour {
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
		parent.GetComponent<Level_manager> ().player [startPlayer].SetActive (true);
		parent.GetComponent<Level_manager> ().player_UI [startPlayer].SetActive (true);
		parent.GetComponent<Level_manager> ().player_Camera [startPlayer].SetActive (true);
		add_score (0);
		// Cleared at start so a kill flagged before this level began is not counted.
		Level_manager.enemy_killed = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Progress is polled only while Level_Change.time is below time_local and timeScale is not
		// 0. Once the limit is reached, levelfailed is set to 2 every frame.
		if (Level_Change.time < time_local) {
			if (Time.timeScale != 0) {
				if (!objective [0]) {
					// Reading and then clearing the flag counts at most one kill per frame, so
					// with kill = 1 the first kill ends the stage.
					if (Level_manager.enemy_killed) {
						Level_manager.enemy_killed = false;
						current_kill += 1;
						add_score (10);
					}
					if (current_kill == kill) {
						objective [0] = true;
						waypoints [0].SetActive (true);
					}
				} 
				else {
					// lvlcomp keeps the 500 bonus and the music stop to one frame.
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
