// Stand-in for the first-person shooter asset: the player's hit points, its crouch input and its
// weapon manager's first weapon, as the game's scripts set and read them.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints = 100f;
}

public class InputControl : MonoBehaviour
{
    public bool crouchHold;
}

public class PlayerWeapons : MonoBehaviour
{
    public int firstWeapon;
}
