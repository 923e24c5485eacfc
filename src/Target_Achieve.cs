/*
 * Places and shows the marker element at this trigger on start; entry by a Car- or Player-tagged
 * root sets done and hides both the marker and this object.
 */
using UnityEngine;

public class Target_Achieve : MonoBehaviour {

	public int obj;
	public bool done;
	public GameObject element;
	public Transform pos; 
	public GameObject parent;
	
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

		if(this.gameObject.activeInHierarchy){
		// The tag is read from the root, so a child collider of a tagged vehicle or character also
		// counts.
		if(other.transform.root.tag=="Car" || other.transform.root.tag == "Player")
		{
		
			done = true;
			element.SetActive (false);
			
			this.gameObject.SetActive(false);
		}}
		
	}
}
