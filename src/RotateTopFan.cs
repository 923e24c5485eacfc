using UnityEngine;

/// <summary>
/// Spins the top rotor about y by rotatator degrees per frame; HeliAI slows this value to 0 during
/// a crash.
/// </summary>
public class RotateTopFan : MonoBehaviour{

	public float rotatator=100;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		gameObject.transform.Rotate (0,rotatator, 0);
	}
	
}
