using UnityEngine;
using System.Collections;
using Invector;
/// <summary>
/// Fires one bullet each time the animator's Shot curve rises above 0.5, using the nav agent from
/// AIController to turn the body.
/// </summary>
public class EnemyShooting : MonoBehaviour
{
	public AudioClip shotClip;                          // Reference to the audio clip to play when the enemy is shooting.
	public float maximumDamage = 120f;                  // The maximum potential damage per shot.
	public float minimumDamage = 45f;                   // The minimum potential damage per shot. 

	private Animator anim;                              // Reference to the animator component
	public int Speed = 100;
	public Transform player;
	public bool startShooting;

	public GameObject spooner;
	public GameObject Bulleteprefab;
	private bool shooting;                              // A value indicating whether the enemy is currently shooting.
	private float scaledDamage;                         // The damage inflicted by the enemy when it hits the player.
	private NavMeshAgent agent;
	void Awake()
	{
		// Setting up the references.
		anim = GetComponent<Animator>();

		// Calculating the amount of damage the enemy can do with it's hits.
		scaledDamage = maximumDamage - minimumDamage;
	}

	void Start()
	{
		// Runs in Start rather than Awake so AIController has set up its agent first.
		agent = GetComponent<AIController>().agent;
	}

	/// <summary>
	/// The Shot curve acts as a trigger: shooting clears once it drops below 0.5, so each rise
	/// fires once.
	/// </summary>
	void Update()
	{
		// Get the value of the Shot parameter from the animator.
		float shot = anim.GetFloat("Shot");
		
		// If the shot value is greater than 0.5...
		if(shot > 0.5f && !shooting && player != null)
		{
			// ... and the enemy is not currently shooting, shoot.
			Shoot ();
		}

		// If the shot value is less than 0.5...
		if(shot < 0.5f)
		{
			// ... and the enmey is currently shooting, stop shooting.
			shooting = false;
		}  
	}

  
	/// <summary>
	/// Moves the right hand onto the player when the angle test passes, and always applies the
	/// AimWeight curve as the IK weight.
	/// </summary>
	void OnAnimatorIK(int layerIndex) {
		
		// Get the value stored in the parameter AimWeight.
		float aimWeight = anim.GetFloat("AimWeight");
		//if the player exist and the angle to the player is greater than the sight angle of the enemy
		if(player!=null && Vector3.Angle (transform.forward, player.position-transform.position)>20)
		{
			//set the position for the right hadn to the position of the player
			anim.SetIKPosition (AvatarIKGoal.RightHand, player.position+Vector3.up*1);

			//set the rotation of the enemy to the angle of the player
			Quaternion look = Quaternion.LookRotation(player.position-transform.position);
			// Lerp with t of 5 clamps to the target, so the agent snaps straight to the player's
			// yaw with pitch and roll zeroed.
			Vector3 euler = agent.transform.eulerAngles;
			euler.y = look.eulerAngles.y;
			agent.transform.eulerAngles = new Vector3(0, Mathf.Lerp(euler.y, look.eulerAngles.y, 5), 0);
		}
		// Set the weight of the Right Hand Position.
		anim.SetIKPositionWeight (AvatarIKGoal.RightHand, aimWeight);
		
	}
	
	void Shoot ()
	{
		// Get the distance to the player.
		float distance = Vector3.Distance(transform.position, player.position);
		
		// Find the damage inflicted based on the distance.
		float damage = Mathf.Clamp(scaledDamage * distance  + minimumDamage, minimumDamage, maximumDamage);
		
		// Inflict the damage on the player.
		if (!shooting) {
			// The bullet spawns with the spawner's rotation before LookAt, so it faces the
			// previous aim while the force uses the new one.
			GameObject clone = Instantiate (Bulleteprefab, spooner.transform.position, spooner.transform.rotation) as GameObject;
			spooner.transform.LookAt (player.position + Vector3.up * 0.5f);
			clone.GetComponent<Rigidbody> ().AddForce (spooner.transform.forward * Speed);
			clone.GetComponent<ObjectDamage> ().damage = (int)damage;
			shooting = true;
			// The shooting flag blocks further bullets until this one-second timer clears it.
			StartCoroutine (AfterTime(1f));//one second
		}

		// Play the gun shot audioclip and create the effects.
		ShotEffects ();
	}

	void ShotEffects ()
	{
		// Play the shot audio clip at the gun's position.
		AudioSource.PlayClipAtPoint (shotClip, spooner.transform.position);
	}

	IEnumerator  AfterTime(float t)
	{
		// wait for t seconds
		yield return new WaitForSeconds(t);
	
		//stop the enemy from shooting
		shooting = false;
	}
}
