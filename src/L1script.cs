using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Invector.CharacterController;
using Invector;



/// <summary>
/// Level 1 script: reach the first waypoint, reach the second, then lose every spawned police car.
/// Objectives are checked strictly in order, one stage per frame.
/// </summary>
public class L1script : MonoBehaviour 
{
	public int startPlayer, startCamera;
	public GameObject parent;
	public GameObject[] waypoints,police;
	private GameObject policeCarPrefab;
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
		// Cached in Awake so the objective panel is set before Start or Update use show_objective.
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
		policeCarPrefab = parent.GetComponent<Level_manager>().policeCar;
		element.transform.position = waypoints[0].transform.position;
		// Reset on every level load because the counter is static and would otherwise carry over
		// from the previous level.
		Level_Changer.policeCars = 0;

		//Initialising police array
		police = new GameObject[enemy.Length];
		// Adding zero only writes the starting score of 0 to the UI text.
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
					// Only the frame on which done first reads true reaches this block, because
					// objective[0] then stays true and the branch is skipped.
					if (objective[0])
					{
						//Complete for waypoint
						add_score(100);
						show_objective(1);
						waypoints[1].SetActive(true);
					}
				}
				else if (!objective[1])
				{
					//Job Start
					objective[1] = waypoints[1].GetComponent<Target_Achieve>().done;
					if (objective[1])
					{
						objective[1] = true;
						show_objective(2);
						//Instantiating police cars
						for(int i = 0;i<enemy.Length;i++)
						{
							// One car is spawned per enemy transform, so police has the same
							// length as enemy and check_Distance can index both together.
							police[i] = Instantiate(policeCarPrefab);
							police[i].transform.position = enemy[i].position;
							police[i].transform.localEulerAngles = enemy[i].localEulerAngles;
							police[i].gameObject.SetActive(true);
							// The cool-down slider is switched on here and is then driven by
							// check_Distance.
							transform.root.GetComponent<Level_manager>().coolDown.gameObject.SetActive(true);
						}
					}
				}
				else if (!objective[2])
				{
					//Job Start
					if (lo)
						StartCoroutine(Run_For_Your_Life(1f));
					else
					{
						//Conditional function which determines whether police is left behind or not
						objective[2] = check_Distance();
						// Sirens are stopped only once, on the frame the escape check first
						// succeeds.
						if (objective[2])
						{
							//Complete Waypoint
							add_score(100);
							for (int i = 0; i < enemy.Length; i++)
							{
								//Stop sirens
								police[i].GetComponent<AudioSource>().Stop();
							}
						}
					}	
				}
				else if (lvlcomp)
				{
					//Level Complete
					add_score(500);
					Debug.Log("Level Complete");
					// The money earned this level is added to the saved total. lvlcomp makes this
					// run only once.
					PlayerPrefs.SetInt(UI_Handler.moneyTotal, PlayerPrefs.GetInt(UI_Handler.moneyTotal) + s);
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
		add_score(500);
		Debug.Log("Level Complete");
		parent.GetComponent<Level_manager>().panels[4].gameObject.SetActive(true);
		UI_mask.SetActive(true);
		// A timeScale of 0 also stops Update's objective checks, because they are skipped while
		// paused.
		Time.timeScale = 0;
	}


	//Score Function
	private void add_score(int sco)
	{
		// s is the running level total that is saved on completion. For example, 100 + 100 + 500 =
		// 700 in this level.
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
		// This delays the distance check by one frame. Until lo clears, Update keeps starting this
		// coroutine every frame.
		yield return new WaitForEndOfFrame();
		lo = false;
	}

	//Conditional function which determines whether police is left behind or not

	bool check_Distance()
	{
		bool state = false;
		int chase = 0;
		float val = 100f;
		for (int i = 0; i < police.Length; i++)
		{	
			// This measures each car's distance to the player that the car's own
			// CarControllerSight tracks.
			float c = Vector3.Distance(police[i].transform.position, police[i].GetComponent<CarControllerSight>().player.transform.position);
			if (c>= 60)
			{
				//Increment if passed the distance
				chase++;
				
			}
			//To monitor the Slider at the bottom
			val = (c < val) ? c : val;
		}

		//Show the progress
		transform.root.GetComponent<Level_manager>().coolDown.value = 100f/60f*val;



		// The escape holds only if every car is at least 60 units away and the last car's Siren is
		// off. Only that one car's siren is checked.
		if ( chase >= police.Length && !(police[police.Length - 1].GetComponent<CarControllerSight>().Siren))
		{
			state = true;
		}
		else
			state = false;
		chase = 0;
		return state;
	}

}
