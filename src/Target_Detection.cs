/*
 * Swaps control between the character (index 0) and the bike (index 1) at a trigger point, using
 * the player, camera and UI arrays of the Level_manager on parent. A Car-tagged collider shuts off
 * the bike's camera, UI, control and object and respawns the character at pos. A Player-tagged
 * collider hides the character and brings the bike in at pos with control on. Either branch then
 * sets done, hides the marker element and deactivates this trigger, so it fires only once.
 */
using UnityEngine;

public class Target_Detection : MonoBehaviour {
	
	
	

	public int obj;
	public bool done;
	public GameObject element;
	public Transform pos;
	public GameObject parent;
	void Start () {
		element.transform.position = transform.position;
		element.SetActive (true);
		
	}
	

	void Update () {
	
	}
	 
	void OnTriggerEnter(Collider other)
	{
		if(this.gameObject.activeInHierarchy)
			if(other.gameObject.tag == "Car")
		{
		
		parent.GetComponent<Level_manager>().player_Camera[1].SetActive (false);
		// The entering collider's root Rigidbody is made kinematic before the bike object is
		// disabled.
		other.gameObject.transform.root.GetComponent<Rigidbody>().isKinematic = true;
		parent.GetComponent<Level_manager>().player[1].GetComponent<BikeControl>().activeControl = false;
		parent.GetComponent<Level_manager>().player[1].SetActive (false);
		parent.GetComponent<Level_manager>().player_UI[1].SetActive (false);
		print ("Player");
		parent.GetComponent<Level_manager>().player[0].transform.position = pos.position;
		parent.GetComponent<Level_manager>().player[0].transform.localEulerAngles = pos.localEulerAngles;
		
			parent.GetComponent<Level_manager>().player_UI[0].SetActive (true);
			parent.GetComponent<Level_manager>().player_Camera[0].SetActive (true);
		parent.GetComponent<Level_manager>().player[0].SetActive (true);

			done = true;
			element.SetActive (false);
			
			this.gameObject.SetActive(false);
		
		}

		else
		    if(other.gameObject.tag == "Player")
		{
		

			print (other.transform.root.name);

			// A root named Real_Man is hidden through the player[0] entries. Any other
			// Player-tagged root is deactivated directly, and only the character UI is hidden.
			if(other.transform.root.name == "Real_Man")
			{
			 parent.GetComponent<Level_manager>().player[0].SetActive (false);
			 parent.GetComponent<Level_manager>().player_Camera[0].SetActive (false);
			 parent.GetComponent<Level_manager>().player_UI[0].SetActive (false);}
			else
			{other.transform.root.gameObject.SetActive(false);
			 parent.GetComponent<Level_manager>().player_UI[0].SetActive (false);}
			
			parent.GetComponent<Level_manager>().player[1].GetComponent<BikeControl>().activeControl = true;
			parent.GetComponent<Level_manager>().player[1].GetComponent<AudioSource>().gameObject.SetActive (false); 
			parent.GetComponent<Level_manager>().player[1].transform.position = pos.position;
			parent.GetComponent<Level_manager>().player[1].transform.localEulerAngles = pos.localEulerAngles;
			parent.GetComponent<Level_manager>().player[1].SetActive (true);

			parent.GetComponent<Level_manager>().player_UI[1].SetActive (true);

			parent.GetComponent<Level_manager>().player_Camera[1].SetActive (true);

			done = true;
			element.SetActive (false);
			
			this.gameObject.SetActive(false);
		}
		
	}

}
