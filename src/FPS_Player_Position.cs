/*
 * Logs the FPS_Player object's local position each frame, along with how far it has moved from
 * where it stood at Start.
 */
using UnityEngine;

public class FPS_Player_Position : MonoBehaviour {
	public GameObject FPS;
	public GameObject FPS_Player;
	/// <summary>
	/// Start replaces this with FPS_Player's actual local position, which every offset is measured
	/// from.
	/// </summary>
	private Vector3 position= new Vector3 (0, -0.9f, 0.09208583f);
	void Start () 
	{	
		position = FPS_Player.transform.localPosition;
		print ("Position : "+ position);
	}
	
	// Update is called once per frame
	void Update () 
	{	
		print (FPS_Player.transform.localPosition);
		print ("PLayer Update : "+(FPS_Player.transform.localPosition - position));
	}
}
