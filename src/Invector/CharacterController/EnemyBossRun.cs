/*
 * Keeps a boss still until any guard in group sees the player or drops below 100 hit points. It
 * then enables and resumes its hoMove path with the Run animation. Once hoMove reports homove, the
 * boss deactivates itself and hides its minimap item.
 */
using UnityEngine;

namespace Invector.CharacterController {
public class EnemyBossRun : MonoBehaviour {
	public GameObject[] group;
	Animator anim;
	bl_MiniMapItem map;
	hoMove move;
	void Awake(){
		move = GetComponent<hoMove> ();
		anim = GetComponent<Animator>();
		map = GetComponent<bl_MiniMapItem> ();
	}
	void Start () {
		move.Stop ();
	}
	
	// Update is called once per frame
	void Update () {
		if(gameObject.activeInHierarchy)
		{
			for (var i = 0; i < group.Length; i++) {
			
				if(group[i].GetComponent <Invector.CharacterController.DoneEnemySight>().playerInSight || group[i].GetComponent <Invector.CharacterController.CharacterDamageNew>().hitPoints<100)
				{
					GetComponent<hoMove>().enabled = true;
					move.Resume();
					anim.SetBool("Run",true);
					break;
				}
				
			}
			if (move.homove)
			{
				gameObject.SetActive (false);
				map.HideItem ();
				gameObject.SetActive (false);
			
			}
		}
		
		
	}
}
}
