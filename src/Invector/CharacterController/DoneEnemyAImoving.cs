using UnityEngine;
using Invector.CharacterController;

namespace Invector.CharacterController {
/// <summary>
/// Variant for guards without hoMove: health is checked through hitPoints, and losing sight sets
/// the idle animation.
/// </summary>
public class DoneEnemyAImoving : MonoBehaviour {

	//enemy's vision skill
	//DoneEnemySight defines enemy's vision skill
	DoneEnemySight enemySight;
	//creating enemy's fire
	 DoneEnemyShooting enemyShoot;
	//creating enemy's animation class
	Animator anim;
	// enemy's target
	Transform player;
	float playerHealth;
	CharacterDamageNew chdamage;
	
	void Awake () 
	{
		// Setting up the references.
		enemySight = GetComponent <DoneEnemySight> ();
		enemyShoot= GetComponent<DoneEnemyShooting> ();
		chdamage = GetComponent <CharacterDamageNew>();
		anim= GetComponent<Animator>();
	}
	
	void Start()
	{
		
	}
	
	void Update()
	{
		//if player enters vision
		if(enemySight.player != null && chdamage.hitPoints > 0)
		{	
			if(enemySight.player.name == "Real_Man")
			{
				playerHealth = enemySight.player.GetComponent <Invector.CharacterController.ThirdPersonController>().currentHealth;
			}
			//checks if the player is in car
			else if(enemySight.player.CompareTag("Car"))
			{
				// A car is treated as having full health, so it is never skipped as dead.
				playerHealth = 100;
			}
			else
			{
				playerHealth = enemySight.player.GetComponent <FPSPlayer>().hitPoints;
			}
			
			if (enemySight.playerInSight && playerHealth>0)
			{
				//tells enemy shooting that the target is player 
				enemyShoot.target = enemySight.player.transform;
				//tells enemy shooting to shoot
				enemyShoot.isFiring = true;
				Shooting ();
			}
			else
			{
				enemyShoot.isFiring = false;//tells script to stop shooting
				anim.SetBool("walk",false); //sets animation from shooting
				anim.SetBool("shoot",false);
			}
		}
	}
	
	void Shooting()
	{
	}

}
}
