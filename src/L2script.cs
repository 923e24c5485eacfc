/*
 * Runs one level as a chain of objectives checked every frame. Start puts the chosen player at the
 * first child's position and rotation and switches on its camera and UI. It also spawns one enemy
 * at each spawn point in enemy. While Level_Changer.time is below time_local and the game is not
 * paused, Update waits for the first waypoint's Target_Detection_Player to report done, then sets
 * every spawned enemy to Idle. On the next frame it adds the 500 bonus, adds the score s to the
 * saved money total and raises Level_Changer.LevelComplete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Invector.CharacterController;
using Invector;


public class L2script : MonoBehaviour 
{
	public int startPlayer,startCamera;
	public GameObject parent;
	public GameObject[] waypoints,policeMan;
	public bool[] objective;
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
			// The prefab is picked by 1-based position: every third position uses enemy[2], other
			// odd positions use enemy[1], and other even positions use enemy[0]. For example, five
			// spawn points give enemy[1], enemy[0], enemy[2], enemy[0], enemy[1].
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
					objective[0] = waypoints[0].GetComponent<Target_Detection_Player>().done;
					// This block runs only in the frame where done first reads true. On later
					// frames objective[0] stays true, so Update moves on to the completion branch.
					if (objective[0])
					{
						objective[0] = true;
						for (int i = 0; i < enemy.Length; i++)
						{
							//Set police man to idle
							policeMan[i].GetComponent<Invector.AIController>().currentState = Invector.AIMotor.AIStates.Idle;
						}

					}
				}
				else if (lvlcomp)
				{
					//Level Complete
					add_score(500);
					// Credits the whole running score, including the 500 just added. Clearing
					// lvlcomp below stops this from crediting again on every later frame.
					PlayerPrefs.SetInt(UI_Handler.moneyTotal, PlayerPrefs.GetInt(UI_Handler.moneyTotal) + s);
					Debug.Log("Level Complete");
					GameObject.Find("Background Music").GetComponent<AudioSource>().Stop();
					Level_Changer.LevelComplete = true;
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
		// Freezes play by setting timeScale to 0, which makes Update skip its objective checks.
		// Unlike the completion branch in Update, it does not change PlayerPrefs.
		add_score(500);
		Debug.Log("Level Complete");
		parent.GetComponent<Level_manager>().panels[4].gameObject.SetActive(true);
		UI_mask.SetActive(true);
		Time.timeScale = 0;
	}

	//Score Function
	private void add_score(int sco)
	{
		// The score only grows by the amount passed in. The add_score(0) call in Start just writes
		// the starting 0 into the score text.
		s += sco;
		score.GetComponent<Text>().text = s.ToString();	
	}
	private void show_objective(int o)
	{
		// The text is looked up by the current level index and the objective number o, and then
		// the panel is shown.
		obj.transform.GetChild(0).GetComponent<Text>().text = Level_manager.objective_text[Level_Changer.levels, o];
		obj.SetActive(true);
	}
	//Suprising the user
	IEnumerator Run_For_Your_Life(float time)
	{
		// Waits until the current frame has finished rendering before clearing lo.
		yield return new WaitForEndOfFrame();
		
		
		
		lo = false;
	}

}
