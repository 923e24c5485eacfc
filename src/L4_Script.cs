/*
 * Runs a three-stage objective chain each frame until the shared timer reaches time_local. First
 * the player reaches the first waypoint, reported by its Target_Detection. Then kills are counted
 * from the static Level_manager.enemy_killed flag, which this script clears after each read, until
 * kill is reached and the second waypoint is activated. The final stage reads that waypoint's
 * Target_Detection_Player. Completion is reported once through Level_Change.LevelComplete, and
 * MissionComplete opens the completion panel directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class L4_Script : MonoBehaviour {

    /// <summary>
    /// Kill target matched with ==, so the stage ends on the exact kill that reaches it.
    /// </summary>
    public int kill = 2;
    public int startPlayer;
    public int startCamera;
    
    public GameObject parent;
    public GameObject[] waypoints;
    /// <summary>
    /// Update reads indices 0 to 2.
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
    /// Keeps the completion branch to a single run.
    /// </summary>
    bool lvlcomp = true;
    // Use this for initialization
    void Awake()
    {
        obj = parent.GetComponent<Level_manager>().panels[1];
    }
    void Start()
    {
        print("Level4");
        // This object's first child is the spawn marker for position and local rotation.
        parent.GetComponent<Level_manager>().player[startPlayer].transform.position = transform.GetChild(0).transform.position;
        parent.GetComponent<Level_manager>().player[startPlayer].transform.localEulerAngles = transform.GetChild(0).transform.localEulerAngles;
        parent.GetComponent<Level_manager>().player[startPlayer].SetActive(true);
        parent.GetComponent<Level_manager>().player_UI[startPlayer].SetActive(true);
        parent.GetComponent<Level_manager>().player_Camera[startPlayer].SetActive(true);
        // Adding zero shows the starting total, "0".
        add_score(0);
    }
    // Update is called once per frame
    void Update()
    {
        // When the timer reaches time_local, failure code 2 ("Time UP") goes to Level_Change.
        if (Level_Change.time < time_local)
        {
            // A zero time scale freezes objective progress.
            if (Time.timeScale != 0)
            {
                if (!objective[0])
                {
                    // Polls the waypoint's done flag until it is true; the 100 bonus is then paid
                    // once.
                    objective[0] = waypoints[0].GetComponent<Target_Detection>().done;
                    if (objective[0])
                    {
                        add_score(100);
                        show_objective(1);
                    }
                }
                else if (!objective[1])
                {
                    if (Level_manager.enemy_killed)
                    {
                        // Clearing the shared flag makes each kill count once.
                        Level_manager.enemy_killed = false;
                        current_kill = current_kill + 1;
                        add_score(10);
                        print("current kill" + current_kill);
                    }
                    // Checked every frame, so the stage ends as soon as the count equals kill.
                    if (current_kill == kill)
                    {
                        objective[1] = true;
                        waypoints[1].SetActive(true);
                        show_objective(2);
                    }
                }
                if (!objective[2])
                {
                    objective[2] = waypoints[1].GetComponent<Target_Detection_Player>().done;
                    if (objective[2])
                    {
                        add_score(100);
                    }
                }
                else if (lvlcomp)
                {
                    // LevelComplete is picked up by Level_Change.Update, which advances the unlock
                    // count and shows panel 4.
                    Level_Change.LevelComplete = true;
                    add_score(500);
                    print("Level Complete");
                    // Requires a scene object named "Background Music" with an AudioSource.
                    GameObject.Find("Background Music").GetComponent<AudioSource>().Stop();
                    lvlcomp = false;
                }
            }
        }
        else
        {
            // Failure code 2 is shown as "Time UP".
            Level_Change.levelfailed = 2;
        }
    }

    /// <summary>
    /// Adds 500, opens panel 4 and the mask, and pauses, which halts further objective checks.
    /// </summary>
    public void MissionComplete()
    {
        add_score(500);
        print("Level Complete");
        parent.GetComponent<Level_manager>().panels[4].gameObject.SetActive(true);
        UI_mask.SetActive(true);
        Time.timeScale = 0;
    }
    void add_score(int sco)
    {
        s = s + sco;
        score.GetComponent<Text>().text = s.ToString();
    }
    void show_objective(int o)
    {
        // Row Level_Change.levels and column o of the shared objective table.
        obj.transform.GetChild(0).GetComponent<Text>().text = Level_manager.objective_text[Level_Change.levels, o];
        obj.SetActive(true);
    }
}
