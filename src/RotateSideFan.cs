using UnityEngine;

/// <summary>
/// Spins the side rotor about x by rotatator degrees each physics step.
/// </summary>
public class RotateSideFan : MonoBehaviour {

	public float rotatator=100;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		
		gameObject.transform.Rotate (rotatator,0, 0);
	}
	
}
