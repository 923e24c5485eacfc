/*
 * Each frame chooses a target and measures its distance, truncated to whole units. While the
 * target is within shootingRange with health above zero, it raises playerInSight and pauses the
 * hoMove patrol. Outside that range it clears the flag and resumes the patrol.
 */
using UnityEngine;
using System.Collections;

namespace Invector.CharacterController {
public class DoneEnemySight : MonoBehaviour
{
	public bool playerInSight;
	public GameObject player;
	public float fieldOfViewAngle = 110f;
	public float shootingRange = 100f;
	float playerHealth;
	public GameObject _manager;
	hoMove move;
	int distance;
	Animator anim;


	bool co;
	void Awake ()
	{
		move = GetComponent <hoMove> ();
		anim = GetComponent<Animator>();
	}
	void Update()
	{	
		// A car found by tag is the target, unless an active swap character below replaces it.
		if(GameObject.FindGameObjectWithTag("Car"))
		{
			player= GameObject.FindGameObjectWithTag("Car");

			// A car's health counts as 100 only while its control is active; otherwise the
			// previous value stays.
			if(player.transform.root.GetComponent<BikeControl>().activeControl)
			{
				
				playerHealth = 100;
			}

		}
		if (_manager.GetComponent<SwapCharacter>().FPS_Player.gameObject.activeInHierarchy || _manager.GetComponent<SwapCharacter>().TPS.gameObject.activeInHierarchy)
		{
			if (_manager.GetComponent<SwapCharacter>().swapped) 
			{
				player = _manager.GetComponent<SwapCharacter> ().FPS_Player;
				playerHealth = player.GetComponent <FPSPlayer>().hitPoints;
			}
			else
			{
				player = _manager.GetComponent<SwapCharacter>().TPS;
				playerHealth = player.GetComponent <Invector.CharacterController.ThirdPersonController>().currentHealth;
			}
				
		}
		
		if (player != null) {
			// The distance is cast to int, so 100.9 units counts as 100 and falls within the
			// default range.
			distance = (int)Vector3.Distance (transform.position, player.transform.position);
				if (distance <= shootingRange && playerHealth > 0) {
				if (!co) {
						playerInSight = true;
						if (move != null) {
							move.Pause ();
							anim.SetBool ("walk", false);

						}	

						StartCoroutine (WaitInSight (5));

					}
				}
			else {
					playerInSight = false;
				if (move != null) {
					move.Resume ();
				}

					
				}
		}
	}
	/// <summary>
	/// Repeats the range test; when in range with hoMove present, it pauses and waits time seconds,
	/// otherwise it clears playerInSight.
	/// </summary>
	IEnumerator WaitInSight(float time)
	{
		if (distance <= shootingRange && playerHealth > 0) {
			playerInSight = true;
			if (move != null) {
				move.Pause ();
				anim.SetBool ("walk", false);

				yield return new WaitForSeconds (time);
			}	
		} else {
			playerInSight = false;
			yield return null;
		}		
	}
}
}
