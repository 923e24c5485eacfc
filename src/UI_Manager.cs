/*
 * Main-menu and mode-selection buttons that move between scenes by name, plus an Escape-key
 * handler that opens the exit dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Manager : MonoBehaviour {

    #region Variables

    public GameObject exitDialog;
    #endregion

    void Update()
    {
        // Checked every frame. Pressing Escape while the dialog is already open just activates it
        // again.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
			exitDialog.SetActive(true);
        }

    }
    
    public void PlayButton_MainMenu()
    {
        Application.LoadLevel("ModeSelection") ;
    }
    public void MoreApps()
    {
        Debug.Log("more Apps button" );
    }

    public void CareerMode()
    {
        Application.LoadLevel("LevelSelection") ;
    }

    public void FreeDriveMode()
    {
        Application.LoadLevel("GamePlay") ;
    }

	public void ModeSelection_Back()
	{
		Application.LoadLevel("MainMenu") ; 
	}
}
