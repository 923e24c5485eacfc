/*
 * Moves a helicopter toward a set height and turns it to face the current player target. It
 * circles the target when close, flies toward it when far, and fills a bust counter that sets a
 * level-failed flag. TakeDamage lowers Health. At zero, LateUpdate runs a one-time crash setup,
 * spins the top fan down while rolling the body, and a coroutine deactivates the object seven
 * seconds later.
 */
using UnityEngine;
using System.Collections;
using Invector.CharacterController;

public class HeliAI : MonoBehaviour {

	public bool dead=false;
	public Transform target;
	public float minDistance;
	public float Health = 100;
	public float Height;
	public float forwardSpeed;
	public GameObject _manager;
	float playerHealth;
	public Rigidbody HelicopterModel;
	// fan of the helicopter (animated material)
	public GameObject fan1;
	// another one
	public GameObject fan2;
	// image of fire, activated when the helicopter dies
	public GameObject fire;
	public float bust_time;
	public float cool_time;
	public AudioClip blast;

	float bust=0;
	float cool=0;
	bool busting = false;
	bool cooling = false;
	float force = 0;
	bool oneTime=true;

	[SerializeField] private float rotationDamping;
	[SerializeField] private float heightDamping;
	public float m_TurnSpeed;
	public float m_CurrentTurnAmount;


	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}

	void LateUpdate()
	{
		// The car, found by tag every frame, becomes the target, but an active on-foot character
		// below replaces it.
		if(GameObject.FindGameObjectWithTag("Car"))
		{
			target= GameObject.FindGameObjectWithTag("Car").transform;
			if(target.transform.root.GetComponent<BikeControl>().activeControl)
			{
				
				playerHealth = 100;
			}
			
		}
		// When either swap character is active, swapped picks the first-person player, otherwise
		// the third-person one.
		if (_manager.GetComponent<SwapCharacter>().FPS_Player.gameObject.activeInHierarchy || _manager.GetComponent<SwapCharacter>().TPS.gameObject.activeInHierarchy)
		{
			if (_manager.GetComponent<SwapCharacter>().swapped) 
			{
				target = _manager.GetComponent<SwapCharacter> ().FPS_Player.transform;
				playerHealth = target.GetComponent <FPSPlayer>().hitPoints;
			}
			else
			{
				target = _manager.GetComponent<SwapCharacter>().TPS.transform;
				playerHealth = target.GetComponent <Invector.CharacterController.ThirdPersonController>().currentHealth;
			}
			
		}
		
		
		if (!target)
		{  
			return;
		}
		
		float wantedHeight = Height;
		float currentHeight = transform.position.y;
		// Eases height toward Height by heightDamping times frame time; for example, at y 50 with
		// Height 60 and a factor of 0.1, y becomes 51.
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		if(Health > 0)
		{
			if(!gameObject.GetComponent<AudioSource>().isPlaying)
			{
				gameObject.GetComponent<AudioSource>().Play();
			}
			transform.localPosition = new Vector3(this.transform.localPosition.x, currentHeight, this.transform.localPosition.z);

			Vector3 rotationTarget = target.position - this.transform.position;
			Quaternion lookRotation = Quaternion.LookRotation(rotationTarget);
			// Keeps the current x and z components, takes y and w from the look rotation, then
			// blends toward that at a rate of m_TurnSpeed times m_CurrentTurnAmount.
			Quaternion newRot = new Quaternion(transform.rotation.x,lookRotation.y,transform.rotation.z,lookRotation.w);
			transform.rotation = Quaternion.Lerp(transform.rotation, newRot, m_TurnSpeed * m_CurrentTurnAmount * Time.deltaTime);
		
			// The heli only circles or advances once it is within 5 units of Height.
			if(transform.position.y >= Height - 5)
			{
				// Between 10 units and minDistance it orbits the target by 0.75 degrees per frame.
				if(Vector3.Distance(transform.position, target.position) <= minDistance 
				   &&  Vector3.Distance(transform.position, target.position) >= 10)
				{
					transform.RotateAround(target.position,Vector3.up,0.75f);
			
				
					if (!busting)
					{
						// bust grows 0.01 per frame, so a bust_time of 3 needs about 300 orbiting
						// frames before busting is set and the counter resets.
						bust = bust + 0.01f;
						if (bust >= bust_time)
						{
							busting = true;
							Level_Changer.levelfailed = 3;
							bust=0;
							print (Level_Changer.busted);
			
						}
					}
				}
				else if (Vector3.Distance(transform.position, target.position) > 15)
				{
					// Beyond 15 units it moves forwardSpeed along its own forward axis each frame
					// and drains bust by 0.01; outside both bands it only turns and holds height.
					transform.Translate(0 , 0 , forwardSpeed);
					if(bust > 0.01)
					{
						bust = bust - 0.01f;
						cool = (cool > 0.01)? cool - 0.01f: cool;
						busting = false;
					}
				}
			}
		}
		else
		{
			//when the helicopter dies
			//a lot of booleans activated and deactivated
			//activates fire
			//activates Rigidbody
			//releases freezeRotation and some other minor things like audio
			if(oneTime)
			{
				// Runs once: shows the fire, lets the body fall and tumble, swaps the fans, plays
				// the blast clip without looping and starts the removal timer.
				fire.SetActive(true);
				HelicopterModel.useGravity = true;
				fan1.SetActive(false);
				fan2.SetActive(true);
				oneTime=false;
				gameObject.GetComponent<AudioSource>().clip = blast;
				gameObject.GetComponent<AudioSource>().Play();
				gameObject.GetComponent<AudioSource>().loop=false;
				HelicopterModel.freezeRotation=false;
				StartCoroutine(Delay_and_Die());
			}
			// Each frame lowers fan2's speed by 3 while rolling the body 5 degrees; starting from
			// 100, this takes 34 frames before both fan scripts are disabled.
			if((int)fan2.GetComponent<RotateTopFan>().rotatator >0)
			{
				fan2.GetComponent <RotateTopFan>().rotatator = fan2.GetComponent <RotateTopFan>().rotatator - 3;
				
				transform.RotateAround(transform.position,Vector3.forward,5f);
				
			}
			else
			{
				
				fan2.GetComponent <RotateTopFan>().rotatator = 0;
				fan1.GetComponent <RotateTopFan>().enabled = false;
				fan2.GetComponent <RotateTopFan>().enabled = false;
			}
			
		}
		
	}

	/// <summary>
	/// Health has no lower bound; any value at or below zero starts the crash on the next
	/// LateUpdate.
	/// </summary>
	public void TakeDamage(float damage)
	{
		//Damages the chopper "entity"
		//can be called from other scripts when player shoots the heli
		Health = Health - damage;
	}
	
	
	IEnumerator  Delay_and_Die()
	{
		// wait for 7 seconds
		yield return new WaitForSeconds(7); 
		dead=true;
		
		gameObject.SetActive(false);
		gameObject.GetComponent<AudioSource>().Stop();
	}
}
