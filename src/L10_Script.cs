/*
 * Drives a three-stage objective chain every frame until the shared level timer passes time_local.
 * Kills are counted from the static Level_manager.enemy_killed flag, which this script reads and
 * clears; reaching kill activates the first waypoint and shows the next objective line. The second
 * stage waits for that waypoint's Target_Detection to report done and then activates the second
 * waypoint. The third stage ends when that waypoint's Target_Detection_Player reports done.
 * Completion is handed to Level_Change through its static LevelComplete flag, and Awake must cache
 * the objective panel before show_objective runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class L10_Script : MonoBehaviour {

    /// <summary>
    /// Compared with current_kill by equality, so with the default 2 the stage ends on the frame
    /// the second kill is counted.
    /// </summary>
    public int kill = 2;
    /// <summary>
    /// Index into Level_manager's player, player_Camera and player_UI arrays; Start activates that
    /// one rig.
    /// </summary>
    public int startPlayer;
    public int startCamera;

    public GameObject parent;
    public GameObject[] waypoints;
    /// <summary>
    /// One flag per stage; Update reads indices 0 to 2, so the array needs at least three entries.
    /// </summary>
    public bool[] objective;
    public int current_kill;
    public GameObject[] enemy;
    public GameObject element;
    public Text score;
    GameObject obj;
    public GameObject UI_mask;
    public float time_local;

    int s;
    /// <summary>
    /// Stays true until completion is reported, so the completion branch runs once even though
    /// Update keeps reaching it.
    /// </summary>
    bool lvlcomp = true;
    // Use this for initialization
    void Awake()
    {
        obj = parent.GetComponent<Level_manager>().panels[1];
    }
    void Start()
    {
        // This object's first child is the spawn marker; the player takes its position and local
        // rotation.
        parent.GetComponent<Level_manager>().player[startPlayer].transform.position = transform.GetChild(0).transform.position;
        parent.GetComponent<Level_manager>().player[startPlayer].transform.localEulerAngles = transform.GetChild(0).transform.localEulerAngles;
        parent.GetComponent<Level_manager>().player_Camera[startPlayer].SetActive(true);
        parent.GetComponent<Level_manager>().player[startPlayer].SetActive(true);
        parent.GetComponent<Level_manager>().player_UI[startPlayer].SetActive(true);
        // Adding zero writes the starting total, "0", into the score text.
        add_score(0);
    }
    // Update is called once per frame
    void Update()
    {
        // Level_Change refreshes time from seconds since level load; once it reaches time_local
        // the level fails with code 2, which Level_Change shows as "Time UP".
        if (Level_Change.time < time_local)
        {
            // A zero time scale means a pause or dialog is open, so objective progress waits.
            if (Time.timeScale != 0)
            {
                if (!objective[0])
                {
                    print("Check Objective 1"+Level_manager.enemy_killed);
                    if (Level_manager.enemy_killed)
                    {
                        // Clearing the shared flag makes one kill event count once.
                        Level_manager.enemy_killed = false;
                        current_kill = current_kill + 1;
                        add_score(10);
                        print("current kill" + current_kill);
                    }
                    if (current_kill == kill)
                    {
                        objective[0] = true;
                        waypoints[0].SetActive(true);
                        show_objective(1);
                    }
                }
                else if (!objective[1])
                {
                    // Polls the waypoint each frame and copies its done flag until it turns true.
                    objective[1] = waypoints[0].GetComponent<Target_Detection>().done;
                    if (objective[1])
                    {
                        waypoints[1].SetActive(true);
                        show_objective(2);
                    }
                }
                else if (!objective[2])
                {
                    objective[2] = waypoints[1].GetComponent<Target_Detection_Player>().done;
                }
                else if (lvlcomp)
                {
                    // Level_Change.Update sees this flag, advances the unlocked level count and
                    // opens the completion panel.
                    Level_Change.LevelComplete = true;
                    add_score(500);
                    print("Level Complete");
                    GameObject.Find("Background Music").GetComponent<AudioSource>().Stop();
                    lvlcomp = false;
                }
            }
        }
        else {
            // This runs every frame after time is up, but Level_Change acts on it only while the
            // time scale is nonzero, and it then pauses.
            Level_Change.levelfailed = 2;
        }
    }
    void add_score(int sco)
    {
        s = s + sco;
        score.GetComponent<Text>().text = s.ToString();
    }
    void show_objective(int o)
    {
        // Row Level_Change.levels and column o of the objective table; Level_Change lists columns
        // 0 to 2 at level start.
        obj.transform.GetChild(0).GetComponent<Text>().text = Level_manager.objective_text[Level_Change.levels, o];
        obj.SetActive(true);
    }
}
