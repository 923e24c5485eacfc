/*
 * Shows a lock over each level slot whose index is at or beyond the stored unlocked-level count,
 * and hides weapon objects once that count passes fixed thresholds.
 */
using UnityEngine;

public class LockHandler : MonoBehaviour {
    public GameObject[] Locks;
    public GameObject[] Weapons;

	// Use this for initialization
	void Start () {
        for(int i = 0; i < Locks.Length; i++)
        {
            // With a stored count of 3, slots 0 to 2 are unlocked and slots 3 onward are locked.
            if(i >= PlayerPrefs.GetInt(UI_Handler.UnlockedLevels))
            {
                Locks[i].SetActive(true);
            }
            else
            {
                Locks[i].SetActive(false);
            }
        }
		// All weapons are shown first, then the first four are hidden as the count passes 0, 1, 4
		// and 6.
		for(int i = 0; i < Weapons.Length;i++)
        {
            Weapons[i].SetActive(true);
        }
        if(PlayerPrefs.GetInt(UI_Handler.UnlockedLevels) > 0)
        {
            Weapons[0].SetActive(false);
        }
        if (PlayerPrefs.GetInt(UI_Handler.UnlockedLevels) > 1)
        {
            Weapons[1].SetActive(false);
        }
        if (PlayerPrefs.GetInt(UI_Handler.UnlockedLevels) > 4)
        {
            Weapons[2].SetActive(false);
        }
        if (PlayerPrefs.GetInt(UI_Handler.UnlockedLevels) > 6)
        {
            Weapons[3].SetActive(false);
        }
	}
}
