/*
 * Removes its own game object on the first physics collision it receives.
 */
using UnityEngine;

public class DestroyBullet : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}

	void OnCollisionEnter (Collision collision) {
		Destroy (gameObject);
	}
}
