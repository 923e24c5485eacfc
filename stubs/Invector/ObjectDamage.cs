// Stand-in for the damage component of the character and AI asset: on a collision it lowers the
// health of the player rig that it hits.
using UnityEngine;
using Invector.CharacterController;

namespace Invector
{
    public class ObjectDamage : MonoBehaviour
    {
        public int damage = 10;

        void OnCollisionEnter(Collision collision)
        {
            for (var t = collision.transform; t != null; t = t.parent)
            {
                var tps = t.GetComponent<ThirdPersonController>();
                var fps = t.GetComponent<FPSPlayer>();
                if (tps != null) tps.currentHealth -= damage;
                else if (fps != null) fps.hitPoints -= damage;
                else continue;
                Debug.Log(t.name + " hit for " + damage);
                return;
            }
        }
    }
}
