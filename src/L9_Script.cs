/*
 * Runs a two-stage mission from Update. It counts kills from the static Level_manager.enemy_killed
 * flag until kill is reached, which activates waypoint 0 and shows the next objective text. It
 * then waits for the Target_Detection_Player on waypoints[1] to report done, after which the level
 * is flagged complete on Level_Change once with 500 points.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class L9_Script : MonoBehaviour {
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
		parent.GetComponent<Level_manager> ().player [startPlayer].transform.position = transform.GetChild(0).transform.position;
		parent.GetComponent<Level_manager> ().player [startPlayer].transform.localEulerAngles = transform.GetChild(0).transform.localEulerAngles;
		parent.GetComponent<Level_manager> ().player_Camera [startPlayer].SetActive (true);
		parent.GetComponent<Level_manager> ().player [startPlayer].SetActive (true);
		parent.GetComponent<Level_manager> ().player_UI [startPlayer].SetActive (true);
		add_score (0);
	}
	
	// Update is called once per frame
	void Update () {
		if (Level_Change.time < time_local) {
			if (Time.timeScale != 0) {
				if (!objective [0]) {
					// Kills add no score, and since the flag is cleared after reading, at most one
					// kill per frame is counted.
					if (Level_manager.enemy_killed) {
						Level_manager.enemy_killed = false;
						current_kill += 1;
					}
					if (current_kill == kill) {
						objective [0] = true;
						waypoints [0].SetActive (true);
						show_objective (1);
					}
				} 
				else if(!objective[1]) {
					// Copied every frame until done turns true, and this stage adds no score.
					objective[1] = waypoints[1].GetComponent<Target_Detection_Player>().done;
				}
				
				else {
					// lvlcomp keeps the bonus and the music stop to a single frame, so the final
					// score is always 500.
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
