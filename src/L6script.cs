/*
 * Runs a kill-count level. Start places the player and spawns one enemy at each spawn point.
 * Update reads the shared static flag Level_manager.enemy_killed, counting a kill and adding 10
 * points each time the flag is found set, and resets the flag. When current_kill equals kill, it
 * switches on the first waypoint and shows objective 1. The level then completes once that
 * waypoint's Target_Detection_Player reports done. A timeout sets levelfailed to 2.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Invector.CharacterController;
using Invector;

public class L6script : MonoBehaviour 
{
	public int startPlayer, startCamera;
	public GameObject parent;
	public GameObject[] waypoints, policeMan;
	public bool[] objective;
	/// <summary>
	/// The number of kills needed. It is compared with current_kill using equality, which starts
	/// from 0.
	/// </summary>
	public int kill;//For kills
	public int current_kill; //For current_kills
	public Transform[] enemy;
	public GameObject element;
	public Text score;
	private int s;
	private GameObject obj;
	private bool lvlcomp = true,lo=true;
	public GameObject UI_mask;
	public float time_local;

	//Initialising function
	void Awake()
	{
		obj = parent.GetComponent<Level_manager>().panels[1];
	}
	void Start()
	{
		//Simple instantiation based on initial values
		parent.GetComponent<Level_manager>().player[startPlayer].transform.position = transform.GetChild(0).transform.position;
		parent.GetComponent<Level_manager>().player[startPlayer].transform.localEulerAngles = transform.GetChild(0).transform.localEulerAngles;
		parent.GetComponent<Level_manager>().player_Camera[startPlayer].SetActive(true);
		parent.GetComponent<Level_manager>().player[startPlayer].SetActive(true);
		parent.GetComponent<Level_manager>().player_UI[startPlayer].SetActive(true);
		element.transform.position = waypoints[0].transform.position;
		Level_Changer.policeCars = 0;
		policeMan = new GameObject[enemy.Length];
		

		add_score(0);

		//Instantiating Police Man
		for (int i = 0; i < enemy.Length; i++)
		{
			// The prefab is chosen by 1-based position: multiples of 3 use enemy[2], other odd
			// positions use enemy[1], and even positions use enemy[0].
			if ((i+1)%3 == 0 )
				policeMan[i] = Instantiate(parent.GetComponent<Level_manager>().enemy[2]);
			else if((i+1)%2 == 1 )
				policeMan[i] = Instantiate(parent.GetComponent<Level_manager>().enemy[1]);
			else
				policeMan[i] = Instantiate(parent.GetComponent<Level_manager>().enemy[0]);

			policeMan[i].transform.position = enemy[i].position;
			policeMan[i].transform.localEulerAngles = enemy[i].localEulerAngles;
			policeMan[i].gameObject.SetActive(true);
		}
	}

	// Update is called once per frame
	void Update()
	{
		//For time running out
		if(Level_Changer.time < time_local)
		{
			//For paused state
			if (Time.timeScale != 0)
			{
				//First objective
				if (!objective[0])
				{
					//Job Start
					if (Level_manager.enemy_killed)
					{
						//Checking from the Script for current kill ( KILL DETECTION )
						Level_manager.enemy_killed = false;
						// The flag is a single bool, so each Update counts at most one kill
						// however many happened since the last check.
						current_kill++;
						add_score(10);
					}
					// This is checked every frame, not only when a kill arrives. For example, with
					// kill at 5 the check passes after five counted kills, which have added 50
					// points. With kill at 0 it passes on the first unpaused frame.
					if (current_kill == kill)
					{
						//Target Reached
						objective[0] = true;
						// The waypoint becomes active only here, so its Target_Detection_Player
						// cannot finish objective 1 before the kill target is met.
						waypoints[0].SetActive(true);
						show_objective(1);
					}
				}
				else if (!objective[1])
				{
					objective[1] = waypoints[0].GetComponent<Target_Detection_Player>().done;
				}
				else if (lvlcomp)
				{
					//Level Complete
					add_score(500);
					// Credits s, which includes the 10 points per kill and the 500 bonus.
					PlayerPrefs.SetInt(UI_Handler.moneyTotal, PlayerPrefs.GetInt(UI_Handler.moneyTotal) + s);
					Debug.Log("Level Complete");
					GameObject.Find("Background Music").GetComponent<AudioSource>().Stop();
					Level_Changer.LevelComplete=true;
					lvlcomp = false;
				}
			}
		}
		else
			Level_Changer.levelfailed = 2;
		
		
	}

	//Function to be called at the destination
	public void MissionComplete()
	{
		// Adds 500 and freezes play with timeScale set to 0.
		add_score(500);
		Debug.Log("Level Complete");
		parent.GetComponent<Level_manager>().panels[4].gameObject.SetActive(true);
		UI_mask.SetActive(true);
		Time.timeScale = 0;
	}

	//Score Function
	private void add_score(int sco)
	{
		s += sco;
		score.GetComponent<Text>().text = s.ToString();	
	}
	private void show_objective(int o)
	{
		// The text is indexed by the current level and objective number o.
		obj.transform.GetChild(0).GetComponent<Text>().text = Level_manager.objective_text[Level_Changer.levels, o];
		obj.SetActive(true);
	}
	//Suprising the user
	IEnumerator Run_For_Your_Life(float time)
	{
		// Clears lo once the current frame has ended.
		yield return new WaitForEndOfFrame();
		lo = false;
	}

}
