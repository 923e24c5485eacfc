/*
 * Switches the player between a third-person character and a first-person rig, keeping position,
 * facing and health in step across the switch. swap toggles on the swapped flag: entering first
 * person copies the third-person position plus a fixed offset, rotation, health and crouch state,
 * then enables the first-person objects and UI; leaving copies them back and subtracts the offset.
 * Update starts checking both health values once takeTime has waited two seconds, and calls
 * player_dead a single time when either reaches zero or below.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Invector.CharacterController
{
public class SwapCharacter : MonoBehaviour {

    public GameObject TPS;
    public GameObject FPS;
    public GameObject FPS_Player;
    public GameObject tpsCamera;
    Vector3 FPS_Player_Position;
    public bool swapped = false;
    public GameObject UI_TPS;
    public GameObject UI_FPS;
    public GameObject UI_mask;
    /// <summary>
    /// Offset between the third-person root and the first-person player, added on entering first
    /// person and subtracted on leaving, so a round trip keeps the height: y 0 becomes 0.9, then 0
    /// again.
    /// </summary>
    Vector3 position = new Vector3(0, 0.9f, 0);

    bool one_time;
    private void Awake()
    {
        // Set in Awake so health is already 100 when Update starts comparing it against zero.
        TPS.GetComponent<ThirdPersonController>().currentHealth = 100;
    }
    // Use this for initialization
    void Start () {
        FPS_Player_Position = FPS_Player.transform.position;
        StartCoroutine(takeTime());
	}
    bool take;
    // Update is called once per frame
    void Update () {
        // one_time limits player_dead to one call; take stays false for the first two seconds.
        if(!one_time && take)
        {
            if(FPS_Player.GetComponent<FPSPlayer>().hitPoints <= 0 || TPS.GetComponent<ThirdPersonController>().currentHealth <= 0)
            {
                player_dead();
                one_time = true;
            }
        }

	}
    public void swap()
    {
        if (!swapped)
        {
            // A dead third-person character cannot switch views; the call then does nothing and
            // swapped stays false.
            if (!TPS.GetComponent<ThirdPersonController>().isDead)
            {
                TPS.SetActive(false);
                tpsCamera.SetActive(false);

                FPS_Player.transform.position = TPS.transform.position + position;

                // The rotation goes onto the first child of FPS, not onto FPS_Player itself.
                FPS.transform.GetChild(0).transform.eulerAngles = TPS.transform.eulerAngles;

                FPS_Player.GetComponent<FPSPlayer>().hitPoints = TPS.GetComponent<ThirdPersonController>().currentHealth;

                FPS_Player.GetComponent<InputControl>().crouchHold = TPS.GetComponent<ThirdPersonController>().crouch;

                FPS.SetActive(true);

                UI_TPS.SetActive(false);
                UI_FPS.SetActive(true);

                swapped = true;
            }
        }
        else
        {
            print(FPS_Player.GetComponent<FPSPlayer>().hitPoints);
            // Returning to third person is refused at zero or negative hit points, leaving that
            // case to player_dead.
            if(FPS_Player.GetComponent<FPSPlayer>().hitPoints > 0)
            {
                FPS.SetActive(false);
                tpsCamera.SetActive(true);

                TPS.transform.position = FPS_Player.transform.position - position;

                TPS.transform.eulerAngles = FPS_Player.transform.eulerAngles;

                tpsCamera.transform.eulerAngles = FPS.transform.GetChild(0).transform.eulerAngles;

                TPS.GetComponent<ThirdPersonController>().currentHealth = FPS_Player.GetComponent<FPSPlayer>().hitPoints;

                TPS.SetActive(true);

                UI_FPS.SetActive(false);
                UI_TPS.SetActive(true);

                swapped = false;
            }
        }
    }
    public void player_dead()
    {
        print("Player_dead Called");
        // Hands the death on to the scene's controller, which shows "Player Died". In first-person
        // view it also returns to the third-person character, carrying the first-person health.
        Level_Changer.levelfailed = 0;
        Level_Change.levelfailed = 0;
        if (swapped)
        {
            FPS.SetActive(false);
            tpsCamera.SetActive(true);

            TPS.transform.position = FPS_Player.transform.position - position;

            TPS.transform.eulerAngles = FPS_Player.transform.eulerAngles;

            tpsCamera.transform.position = TPS.transform.position;

            TPS.GetComponent<ThirdPersonController>().currentHealth = FPS_Player.GetComponent<FPSPlayer>().hitPoints;

            TPS.SetActive(true);

            tpsCamera.transform.eulerAngles = TPS.transform.eulerAngles;

            UI_FPS.SetActive(false);
            UI_TPS.SetActive(true);

            swapped = false;
        }
    }

    /// <summary>
    /// Sets take after two seconds, so health checks in Update begin only then.
    /// </summary>
    IEnumerator takeTime()
    {
        yield return new WaitForSeconds(2);
        take = true;
    }
}
}
