using UnityEngine;

/// <summary>
/// Plays the button sound held by this object's AudioSource.
/// </summary>
public class AudioManager : MonoBehaviour {

	public void PlayButtonSound()
	{
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().Play();
	}
}
