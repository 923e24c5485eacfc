using UnityEngine;

namespace Invector.CharacterController {
/// <summary>
/// An enemy's hit points. At 0 or below the enemy is dead, and its kill is handed to the mission
/// scripts once through Level_manager.enemy_killed.
/// </summary>
public class CharacterDamageNew : MonoBehaviour {
	public float hitPoints = 100f;
	public bool IsDead;

	void Update () {
		if (!IsDead && hitPoints <= 0) {
			IsDead = true;
			Level_manager.enemy_killed = true;
			print (name + " killed");
		}
	}
}
}
