// Stand-in for the motorbike asset's controller: whether the player is steering the bike.
using UnityEngine;

public class BikeControl : MonoBehaviour
{
    public bool activeControl;
}
