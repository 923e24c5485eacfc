/*
 * Runs a level where enemies are spawned only after a delay. Start places the player, moves
 * element onto the first waypoint and allocates an empty enemy array. In Update, reaching the
 * first waypoint (Target_Detection done) adds 100 points, shows objective 1, starts the delayed
 * spawn and switches on the second waypoint. Reaching the second waypoint (Target_Achieve done)
 * idles any enemies already spawned and shows objective 2. The following frame credits the level
 * bonus and the money total. Once Level_Changer.time reaches time_local, levelfailed is set to 2
 * on every frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Invector.CharacterController;
using Invector;

public class L4script : MonoBehaviour 
{
	public int startPlayer, startCamera;
	public GameObject parent;
	public GameObject[] waypoints, policeMan;
	public bool[] objective;
	public Transform[] enemy;
	public GameObject element;
	public Text score;
	private int s;
	private GameObject obj;
	private bool lvlcomp = true, lo = true;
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
		// The array is left empty here. Only Do_The_Chase fills it, so every entry is null until
		// that delay has passed.
		policeMan = new GameObject[enemy.Length];
		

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
					objective[0] = waypoints[0].GetComponent<Target_Detection>().done;
					if (objective[0])
					{
						//Complete waypoint
						add_score(100);
						show_objective(1);
						// WaitForSeconds runs on scaled time, so while timeScale is 0 the 10
						// second delay before enemies appear is stretched.
						StartCoroutine(Do_The_Chase(10f));
						waypoints[1].SetActive(true);
					}
				}
				else if (!objective[1])
				{
					objective[1] = waypoints[1].GetComponent<Target_Achieve>().done;
					if (objective[1])
					{
						objective[1] = true;
						for (int i = 0; i<enemy.Length; i++)
						{
							// If the second waypoint is reached within those 10 s, policeMan[i] is
							// still null at this point and is skipped.
							if (policeMan[i] != null)
								policeMan[i].GetComponent<Invector.AIController>().currentState = Invector.AIMotor.AIStates.Idle;
						}
						// Objective 2's text is shown only after the idle pass over the enemies.
						show_objective(2);
					}
				}
				else if (lvlcomp)
				{
					//Level Complete
					add_score(500);
					// Credits the running score once. lvlcomp becoming false keeps later frames
					// out of this branch.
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
		// Adds 500 and sets timeScale to 0, which stops Update's objective checks.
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
		// The text is taken from the current level's row at column o.
		obj.transform.GetChild(0).GetComponent<Text>().text = Level_manager.objective_text[Level_Changer.levels, o];
		obj.SetActive(true);
	}
	//Suprising the user
	IEnumerator Run_For_Your_Life(float time)
	{
		// Clears lo only after the current frame has finished.
		yield return new WaitForEndOfFrame();
		
		
		
		lo = false;
	}
	IEnumerator Do_The_Chase(float time)
	{
		// After the delay, spawns one enemy at each spawn point. Every third 1-based position uses
		// enemy[2], other odd positions use enemy[1] and even positions use enemy[0]. For example,
		// four points give enemy[1], enemy[0], enemy[2], enemy[0].
		yield return new WaitForSeconds(time);

		//Chase after a specific amount of time
		for (int i = 0; i < enemy.Length; i++)
		{
			//Starting chase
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
	

}
