/*
 * Runs a three-stage objective chain each frame until the shared timer reaches time_local. First
 * the player must reach the first waypoint, reported by its Target_Detection. Then kills are
 * counted from the static Level_manager.enemy_killed flag, which this script clears after each
 * read, until kill is reached; that activates the second waypoint. The chain ends when that
 * waypoint's Target_Detection_Player reports done. add_score keeps the total in s. Completion is
 * signalled through Level_Change.LevelComplete, with MissionComplete as a public alternative that
 * opens the completion panel directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class L1_Script : MonoBehaviour {

    /// <summary>
    /// Kill target for the second stage, matched with ==, so the stage ends on the exact kill that
    /// reaches it.
    /// </summary>
    public int kill = 2;
    public int startPlayer;
    public int startCamera;
    
    public GameObject parent;
    public GameObject[] waypoints;
    /// <summary>
    /// Update reads indices 0 to 2, so at least three entries are needed.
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
    /// Guards the completion branch so it fires once even though Update keeps reaching it.
    /// </summary>
    bool lvlcomp = true;

    void Awake()
    {
        obj = parent.GetComponent<Level_manager>().panels[1];
    }
    void Start()
    {

        // This object's first child is the spawn marker whose position and local rotation the
        // player copies.
        parent.GetComponent<Level_manager>().player[startPlayer].transform.position = transform.GetChild(0).transform.position;
        parent.GetComponent<Level_manager>().player[startPlayer].transform.localEulerAngles = transform.GetChild(0).transform.localEulerAngles;
        parent.GetComponent<Level_manager>().player_Camera[startPlayer].SetActive(true);
        parent.GetComponent<Level_manager>().player[startPlayer].SetActive(true);
        parent.GetComponent<Level_manager>().player_UI[startPlayer].SetActive(true);
        // element starts at the first waypoint, the first stage's target.
        element.transform.position = waypoints[0].transform.position;
        add_score(0);
    }
    // Update is called once per frame
    void Update()
    {
        if (Level_Change.time < time_local)
        {
            if (Time.timeScale != 0)
            {
                if (!objective[0])
                {
                    // Copies the waypoint's done flag each frame until it turns true; the 100
                    // bonus below is then paid once, because later frames skip this branch.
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
                        // Clearing the shared flag makes each kill event count once.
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
                else if (!objective[2])
                {
                    objective[2] = waypoints[1].GetComponent<Target_Detection_Player>().done;
                    if (objective[2])
                    {
                        add_score(100);
                    }
                }
                else if (lvlcomp)
                {
                    // Via Update the total comes to 720 with kill = 2: 100 for the first waypoint,
                    // 2 × 10 for kills, 100 for the second waypoint and 500 here.
                    Level_Change.LevelComplete = true;
                    add_score(500);
                    Debug.Log("Level Complete");
                    // Requires a scene object named "Background Music" with an AudioSource.
                    GameObject.Find("Background Music").GetComponent<AudioSource>().Stop();
                    lvlcomp = false;
                }
            }
        }
        else
        {
            // Failure code 2 is shown by Level_Change as "Time UP".
            Level_Change.levelfailed = 2;
        }
    }

    /// <summary>
    /// Completion path separate from Update: adds 500, opens panel 4 and the mask, and sets the
    /// time scale to zero, which also halts the objective checks.
    /// </summary>
    public void MissionComplete()
    {
        add_score(500);
        Debug.Log("Level Complete");
        parent.GetComponent<Level_manager>().panels[4].gameObject.SetActive(true);
        UI_mask.SetActive(true);
        Time.timeScale = 0;
    }
    void add_score(int sco)
    {
        s = s + sco;
    }
    void show_objective(int o)
    {
        // Row Level_Change.levels and column o of the shared objective table.
        obj.transform.GetChild(0).GetComponent<Text>().text = Level_manager.objective_text[Level_Change.levels, o];
        obj.SetActive(true);
    }
}
