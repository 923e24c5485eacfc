/*
 * Logs the tag of whatever enters and sets done for a Player or Car tag. Unlike the other target
 * scripts, it neither deactivates itself nor hides its marker element.
 */
using UnityEngine;

public class Target_Detection_Player : MonoBehaviour {
	public GameObject second;
	
	public int obj;
	public bool done;
	public GameObject[] myLevels;
	public GameObject element;
	
	
	// Use this for initialization
	void Start () {
		element.transform.position = transform.position;
		element.SetActive (true);
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		print(other.gameObject.tag);
		if(other.gameObject.tag == "Player" || other.gameObject.tag == "Car")
		{
			print("Detection of Car or Player");
			done = true;
		}
		
	}


}
