using UnityEngine;
using System.Collections;

/// <summary>
/// Handles the activatoin of objective banner when new level is started
/// </summary>
public class ObjectiveBanner : MonoBehaviour {
    //inspector values
    public GameObject mask;
    public GameObject audio;
    void OnEnable()
    {
        Debug.Log("Enable");
        audio.GetComponent<AudioManager>().PlayButtonSound();
        // The banner hides itself three seconds after it becomes active.
        StartCoroutine(Wait(3));
        mask.SetActive(true);
    
    }
	
	IEnumerator Wait(float time)
	{
		yield return new WaitForSeconds(time);
        Debug.Log("In Wait");
        // Deactivating this object stops its coroutines only at their next yield, so the lines
        // below still run.
        this.gameObject.SetActive(false);
        audio.GetComponent<AudioManager>().PlayButtonSound();
        mask.SetActive(false);
        
	}

   
}
