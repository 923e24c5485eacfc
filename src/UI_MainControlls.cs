using UnityEngine;

/// <summary>
/// Holds inspector references to the on-screen controls and their mask.
/// </summary>
public class UI_MainControlls : MonoBehaviour {

	public GameObject UI_controls;
	public GameObject UI_mask;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}


	public void Onclick_pause()
	{
		
	}
}
