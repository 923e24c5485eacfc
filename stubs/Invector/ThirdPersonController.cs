// Stand-in for the third-person controller of the character and AI asset: the player's health and
// crouch state that the game's scripts read and carry over on a swap.
using UnityEngine;

namespace Invector.CharacterController
{
    public class ThirdPersonController : MonoBehaviour
    {
        public float currentHealth = 100f;
        public bool crouch;
        public bool isDead { get { return currentHealth <= 0f; } }
    }
}
