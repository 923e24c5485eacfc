using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Invector.CharacterController;
using Invector;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Holoville.HOTween;

namespace Invector.CharacterController
{
	public class CarControllerSight : MonoBehaviour
	{
		public float shootingRange = 100.0f;									// The distance the player needs to be from the enemy before the enemy can shoot.
		public float detectingRange = 500.0f;									// The distance the player needs to be from the enemy before the enemy detects the player.
		public bool playerInSight;												// Whether or not the player is currently sighted.
		public bool playerdetect;												// Whether or not the player is currently detected.
		public bool Siren;
		public Vector3 personalLastSighting;									// Last place this enemy spotted the player.
		public GameObject player;												// Reference to the player's game object.
		private float playerHealth;												// The player's health.
		public GameObject _manager;
		private Animator anim;
		private int distance;
		private bool co;
		private bool so;
		
		void Awake ()
		{
			anim = GetComponent<Animator>();
			
			if(GameObject.FindGameObjectWithTag("Car"))
			{
				player = GameObject.FindGameObjectWithTag("Car");
				
				if(player.transform.root.GetComponent<BikeControl>().activeControl) playerHealth = 100;
			}
			
			if(_manager.GetComponent<SwapCharacter>().FPS_Player.gameObject.activeInHierarchy || _manager.GetComponent<SwapCharacter>().TPS.gameObject.activeInHierarchy)
			{
				if(_manager.GetComponent<SwapCharacter>().swapped)
				{
					player = _manager.GetComponent<SwapCharacter>().FPS_Player;
					playerHealth = player.GetComponent<FPSPlayer>().hitPoints;
				}
				else
				{
					player = _manager.GetComponent<SwapCharacter>().TPS;
					playerHealth = player.GetComponent<ThirdPersonController>().currentHealth;
				}
				
			}
		}
		
		
		void Update()
		{
			// Set references to the player's position and health.
			if(GameObject.FindGameObjectWithTag("Car"))
			{
				player = GameObject.FindGameObjectWithTag("Car");
				
				// Car health is only set while the bike is under active control; otherwise the
				// previous value stays.
				if(player.transform.root.GetComponent<BikeControl>().activeControl) playerHealth = 100;
			}
			
			// Checked after the car lookup, so an active FPS or TPS character replaces the car as
			// the player.
			if(_manager.GetComponent<SwapCharacter>().FPS_Player.gameObject.activeInHierarchy || _manager.GetComponent<SwapCharacter>().TPS.gameObject.activeInHierarchy)
			{
				if(_manager.GetComponent<SwapCharacter>().swapped)
				{
					player = _manager.GetComponent<SwapCharacter>().FPS_Player;
					playerHealth = player.GetComponent<FPSPlayer>().hitPoints;
				}
				else
				{
					player = _manager.GetComponent<SwapCharacter>().TPS;
					playerHealth = player.GetComponent<ThirdPersonController>().currentHealth;
				}
			}
			
			if(player != null)
			{
				// The cast truncates to whole units, so 100.9 becomes 100 and still counts as
				// inside a shootingRange of 100.
				distance = (int)Vector3.Distance(transform.position, player.transform.position);
			
				// Outer band only: shootingRange < distance <= detectingRange, e.g. 300 with the
				// defaults. A siren skips this band and detects at any distance.
				if(distance <= detectingRange && distance > shootingRange && playerHealth > 0 && !Siren)
				{
					if(!so)
					{
						playerdetect = true;
						playerInSight = false;
						personalLastSighting = player.transform.position;
					}
				}
				else if(Siren && !playerInSight)
				{
					playerdetect = true;
					personalLastSighting = player.transform.position;
				}
				else
				{
					playerdetect = false;
				}
				
				// This runs after the detection block, so in the inner range playerInSight wins
				// and clears the playerdetect set above.
				if(distance <= shootingRange && playerHealth > 0)
				{
					if(!co)
					{
						playerInSight = true;
						playerdetect = false;
						personalLastSighting = player.transform.position;
					}
				}
				else
				{
					playerInSight = false;
				}
			}
		}
		
		IEnumerator WaitInSight(float time)
		{
			yield return new WaitForSeconds(time);
		}
		
		IEnumerator WaitInDetection(float time)
		{
			// After the delay, so and detection are cleared, letting the outer-range branch detect
			// again.
			yield return new WaitForSeconds(time);
			
			so = false;
			playerdetect = false;
		}
	}
}
