using UnityEngine;
using Invector.CharacterController;

namespace Invector.CharacterController {
/// <summary>
/// Switches a patrolling guard between walking and shooting, based on what DoneEnemySight reports.
/// </summary>
public class DoneEnemyAI : MonoBehaviour {
	
	//enemy's vision skill
	//DoneEnemySight defines enemy's vision skill
	DoneEnemySight enemySight;
	//creating enemy's fire
	DoneEnemyShooting enemyShoot;
	//creating enemy's movement
	hoMove move;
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
		move= GetComponent<hoMove>();
		anim= GetComponent<Animator>();
		chdamage = GetComponent <CharacterDamageNew>();
	}

	void Start()
	{
	
	}

	void Update()
	{
		//if player enters vision
		if(enemySight.player != null && !chdamage.IsDead)
		{	
			// The player's health is read according to its type: third-person by name, car by tag,
			// otherwise the first-person player.
			if(enemySight.player.name == "Real_Man")
			{
				playerHealth = enemySight.player.GetComponent <Invector.CharacterController.ThirdPersonController>().currentHealth;
			}
			//checks if the player is in car
			else if(enemySight.player.CompareTag("Car"))
			{
				// A car counts as always alive, so a guard keeps firing at it while it stays in
				// sight.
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
				//tells animator to stop walking
				anim.SetBool("walk",false);
				//tells animator to start firing
				anim.SetBool("shoot",true);
				// Shooting has an empty body; the actual firing comes from DoneEnemyShooting
				// seeing isFiring.
				Shooting ();

			}
			else
			{
				//tells script to stop shooting
				enemyShoot.isFiring = false;
				anim.SetBool("shoot",false); //sets animation from shooting
				//checks if move exists and not searching for player
				if(move!=null && !move.homove)
				{
					// Walking resumes only while hoMove reports that homove is false.
					anim.SetBool("walk",true); // starts walking animat
				}
			}
		}
		else if(chdamage.IsDead)
		{
			// A dead guard stops its path movement but leaves the animator flags as they were.
			if(move!=null)
			move.Stop();
		}
	}

	void Shooting()
	{
	}

}
}
