using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Invector.CharacterController {
	/// <summary>
	/// Fires a stream of bullets at target while isFiring is set: one shot starts the chain and
	/// each later shot is spaced one second apart.
	/// </summary>
	public class DoneEnemyShooting : MonoBehaviour
{
	public AudioClip shotClip;                          // Reference to the audio clip to play when the enemy is shooting.
	public float maximumDamage = 70f;                  // The maximum potential damage per shot.
	public float minimumDamage = 20f;                   // The minimum potential damage per shot. 

	public GameObject muzzelflash;
	public float flashIntensity = 3f;

	public float fadeSpeed = 10f;

	public GameObject Bulleteprefab;
	public GameObject spooner;//object from where gun fires
	public bool isFiring;
	private Animator anim;                              // Reference to the animator component
	private SphereCollider col;
	private Transform player;
	public Transform target;

	private float playerHealth;


	private float scaledDamage;

	private CharacterDamageNew chd;
	public bool flag = true;
	public float Speed = 100f;
	private bool shooting=true;                             // A value indicating whether the enemy is currently shooting.
	

	
	void Awake()
	{
		// Setting up the references.
		anim = GetComponent<Animator>();
		chd = GetComponent <CharacterDamageNew>();
		// Calculating the amount of damage the enemy can do with it's hits.
		scaledDamage = maximumDamage - minimumDamage;
	}

	
	void Update()
	{
		if(!chd.IsDead)
		{
			// flag makes sure Update starts the shot chain only once. After that AfterTime keeps
			// calling Shoot until isFiring is false, which sets flag again.
			if(isFiring && flag )
			{
				Shoot( );
				flag = false;
			}
		}
		else
		{

		}
	}

  
	void OnAnimatorIK(int layerIndex) {
		
	}
	
	void Shoot()
	{
		if (shooting && isFiring && !chd.IsDead)
		{
			// Get the distance to the player.
			float distance = Vector3.Distance (transform.position, target.position) / scaledDamage;
			// Find the damage inflicted based on the distance.
			float damage = Mathf.Clamp(scaledDamage * (0.15f / distance) + minimumDamage, minimumDamage, maximumDamage);

			// Inflict the damage on the player.
			if(target.name == "Real_Man"){
				// The third-person target is aimed at its eighth child transform, so this needs
				// that hierarchy to have at least eight children.
				spooner.transform.LookAt (target.transform.GetChild(7));
				transform.LookAt (target.transform.GetChild(7));
			}
			else
			{
				 spooner.transform.LookAt (target.position + Vector3.down*0.5f);
				 transform.LookAt (target);
			}

			// Removes the pitch added by LookAt so the body stays upright.
			if(transform.localEulerAngles.x!= 0)
			{
				transform.localEulerAngles = new Vector3(0,transform.localEulerAngles.y,transform.localEulerAngles.z);
			}

			anim.SetBool("shoot",true);
			
			GameObject clone= Instantiate (Bulleteprefab, spooner.transform.position, spooner.transform.rotation) as GameObject;
			
			clone.GetComponent<Rigidbody> ().AddForce (spooner.transform.forward * Speed);
			
			clone.GetComponent<ObjectDamage> ().damage = (int)damage;
			
			// Cleared until AfterTime runs, so extra calls in the meantime fire no bullet.
			shooting = false;

			StartCoroutine (AfterTime(1f));//one second

			// Play the gun shot audioclip and create the effects.
			ShotEffects ();
		}
		else if(!isFiring)
		{
			anim.SetBool("shoot",false);
			flag = true;
		}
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

		//allow the enemy to shoot again
		shooting = true;
		muzzelflash.SetActive (true);
		// Calls Shoot again to keep the firing loop going. The loop ends once isFiring is false or
		// the enemy is dead.
		Shoot();
	}
	
}
}
