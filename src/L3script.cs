using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Invector.CharacterController;
using Invector;


/// <summary>
/// Level 3 script: after a delay police cars spawn with sirens on, and the player must get 60 units
/// from all of them.
/// </summary>
public class L3script : MonoBehaviour 
{
	public int startPlayer, startCamera;
	public GameObject parent;
	public GameObject[] waypoints,police;
	public bool[] objective ;
	public Transform[] enemy;
	private GameObject policeCarPrefab;
	public GameObject element;
	public Text score;
	private int s;
	private GameObject obj;
	private bool lvlcomp = true,ko = true,lo=true;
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
		policeCarPrefab = parent.GetComponent<Level_manager>().policeCar;
		Level_Changer.policeCars = 0; 
		

		//Initialising police array
		police = new GameObject[enemy.Length];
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
					if (ko)
					{
						// ko ensures the delayed spawn coroutine starts only once. Without it, a
						// new coroutine would start every frame during the 5 s wait.
						StartCoroutine(Start_The_Chase(5f));
						ko = false;
					}
				}
				
				else if (!objective[1])
				{
					//Job Start
					if (lo)
					{
						// Started every frame while lo is true, so several copies may run. Each
						// one only clears lo.
						StartCoroutine(Run_For_Your_Life(1f));
					}
					else
					{

						//Conditional function which determines whether police is left behind or not
						objective[1] = check_Distance();
						if (objective[1])
						{
							//Completion state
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
		obj.transform.GetChild(0).GetComponent<Text>().text = Level_manager.objective_text[Level_Changer.levels, o];
		obj.SetActive(true);
	}
	//Suprising the user
	IEnumerator Run_For_Your_Life(float time)
	{
		yield return new WaitForEndOfFrame();
		// The distance check waits about 2 s after the chase starts, so cars spawning close by
		// cannot instantly fail the check.
		yield return new WaitForSeconds(2f);
		lo = false;
	}
	
	//Initiate the Chase
	IEnumerator Start_The_Chase(float time)
	{
		yield return new WaitForSeconds(time);
		// This is set only after the wait, so Update stays in the first branch until the cars
		// exist.
		objective[0] = true;
		show_objective(1);
		for (int i = 0; i < enemy.Length; i++)
		{
			//For Police Cars
			police[i] = Instantiate(policeCarPrefab);
			police[i].transform.position = enemy[i].position;
			police[i].transform.localEulerAngles = enemy[i].localEulerAngles;
			police[i].gameObject.SetActive(true);
			police[i].GetComponent<CarControllerSight>().Siren = true;
			transform.root.GetComponent<Level_manager>().coolDown.gameObject.SetActive(true);
			// This runs once per car, so with n cars n coroutines each clear all sirens after 20
			// s.
			StartCoroutine(Do_The_Chase(20f));
			print("Police Cars");
		}
	}
	//Stop Chase
	IEnumerator Do_The_Chase(float time)
	{
		yield return new WaitForSeconds(time);
		for (int i = 0; i < enemy.Length; i++)
		{
			// Escape cannot succeed before this runs, because check_Distance requires the last
			// car's Siren to be false.
			police[i].GetComponent<CarControllerSight>().Siren = false; 
		}
	}

	//Conditional function which determines whether police is left behind or not
	
	bool check_Distance()
	{
		bool state = false;
		int chase = 0;
		float val = 100f;
		for (int i = 0; i < police.Length; i++)
		{	
			// Reading police[i] here depends on Start_The_Chase having filled every slot, which
			// lo's delay follows.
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



		// Passes only when all cars are at least 60 units away and the last car's siren is off.
		// Other cars' sirens are not checked.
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
