/*
 * Runs a two-stage objective chain each frame until the shared timer reaches time_local. Kills are
 * counted from the static Level_manager.enemy_killed flag, which this script clears after each
 * read. Reaching kill activates the first waypoint and shows its objective text. The chain ends
 * when that waypoint's Target_Detection_Player reports done. Completion is signalled once through
 * Level_Change.LevelComplete, and MissionComplete opens the completion panel directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class L5_Script : MonoBehaviour {

    /// <summary>
    /// A single kill ends the first stage by default, matched with ==.
    /// </summary>
    public int kill = 1;
    public int startPlayer;
    public int startCamera;
    
    public GameObject parent;
    public GameObject[] waypoints;
    /// <summary>
    /// Update reads indices 0 and 1.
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
    void Awake()
    {
        obj = parent.GetComponent<Level_manager>().panels[1];
    }
    void Start()
    {
        // This object's first child is the spawn marker for position and local rotation.
        parent.GetComponent<Level_manager>().player[startPlayer].transform.position = transform.GetChild(0).transform.position;
        parent.GetComponent<Level_manager>().player[startPlayer].transform.localEulerAngles = transform.GetChild(0).transform.localEulerAngles;
        parent.GetComponent<Level_manager>().player[startPlayer].SetActive(true);
        parent.GetComponent<Level_manager>().player_UI[startPlayer].SetActive(true);
        parent.GetComponent<Level_manager>().player_Camera[startPlayer].SetActive(true);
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
                    if (Level_manager.enemy_killed)
                    {
                        // Clearing the shared flag makes each kill count once.
                        Level_manager.enemy_killed = false;
                        current_kill = current_kill + 1;
                        add_score(10);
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
                    // Polls the waypoint's done flag until it is true; the 100 bonus is then paid
                    // once.
                    objective[1] = waypoints[0].GetComponent<Target_Detection_Player>().done;
                    if (objective[1])
                    {
                        add_score(100);
                    }
                }
                else if (lvlcomp)
                {
                    // With the default kill of 1 the total reaches 610: 10 for the kill, 100 for
                    // the waypoint and 500 here.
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
            Level_Change.levelfailed = 2;
        }
    }

    /// <summary>
    /// Adds 500, opens panel 4 and the mask, and pauses, which stops objective checks.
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
        // Refreshes the score text with the running total.
        score.GetComponent<Text>().text = s.ToString();
    }
    void show_objective(int o)
    {
        // Row Level_Change.levels and column o of the shared objective table.
        obj.transform.GetChild(0).GetComponent<Text>().text = Level_manager.objective_text[Level_Change.levels, o];
        obj.SetActive(true);
    }
}
