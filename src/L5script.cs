/*
 * Runs a level built around a helicopter fight. Start places the player, moves element onto the
 * first waypoint and sizes the helicopter array to match the spawn points. When the first
 * waypoint's Target_Achieve reports done, Update adds 100 points, shows objective 1 and spawns one
 * helicopter at the first spawn point. From then on it polls that helicopter's HeliAI dead flag
 * each frame. Once the flag is true, the next frame adds the 500 bonus, credits the money total
 * and raises LevelComplete. A timeout sets levelfailed to 2 instead.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Invector.CharacterController;
using Invector;


public class L5script : MonoBehaviour 
{
	public int startPlayer, startCamera;
	public GameObject parent;
	public GameObject[] waypoints, policeHeli;
	public bool[] objective;
	public Transform[] enemy;
	private GameObject policeHeliPrefab;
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
		policeHeliPrefab = parent.GetComponent<Level_manager>().policeHeli;
		element.transform.position = waypoints[0].transform.position;
		Level_Changer.policeCars = 0;
		// Only index 0 of this array is ever filled or read, so enemy needs at least one entry.
		policeHeli = new GameObject[enemy.Length];
		add_score(0);
		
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
					objective[0] = waypoints[0].GetComponent<Target_Achieve>().done;

					//After reaching towards the target location
					if (objective[0])
					{
						//Complete for waypoint
						add_score(100);
						// The objective text changes in the same frame the helicopter is spawned.
						show_objective(1);
						
						// Only the first spawn point's position and rotation are used, whatever
						// the length of enemy.
						policeHeli[0] = Instantiate(policeHeliPrefab);
						policeHeli[0].transform.position = enemy[0].position;
						policeHeli[0].transform.localEulerAngles = enemy[0].localEulerAngles;
						policeHeli[0].gameObject.SetActive(true);
						
						
						
					}
				}
				//Until the helicopter is destroyed
				else if (!objective[1])
				{
					//Last Objective
					objective[1] = policeHeli[0].GetComponent<HeliAI>().dead;
				}
				//Level Complete
				else if (lvlcomp)
				{
					//Level Complete
					add_score(500);
					PlayerPrefs.SetInt(UI_Handler.moneyTotal, PlayerPrefs.GetInt(UI_Handler.moneyTotal) + s);
					Debug.Log("Level Complete");
					GameObject.Find("Background Music").GetComponent<AudioSource>().Stop();
					Level_Changer.LevelComplete = true;
					// Clearing lvlcomp keeps the bonus and money credit to a single frame.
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
		// Setting timeScale to 0 pauses play and makes Update skip every objective branch.
		add_score(500);
		Debug.Log("Level Complete");
		parent.GetComponent<Level_manager>().panels[4].gameObject.SetActive(true);
		UI_mask.SetActive(true);
		Time.timeScale = 0;
	}

	//Score Function
	private void add_score(int sco)
	{
		// Adds to the running score s and mirrors the new total into the score text.
		s += sco;
		score.GetComponent<Text>().text = s.ToString();	
	}
	private void show_objective(int o)
	{
		obj.transform.GetChild(0).GetComponent<Text>().text = Level_manager.objective_text[Level_Changer.levels, o];
		obj.SetActive(true);
	}
	//Suprising the user
	IEnumerator Run_For_Your_Life(float time)
	{
		// Waits for the end of the current frame, then clears lo.
		yield return new WaitForEndOfFrame();
		lo = false;
	}
}
