// Stand-in for the AI controller of the character and AI asset: an AI with its NavMeshAgent and a
// state; an AI set to Idle stops its agent.
using UnityEngine;

namespace Invector
{
    public class AIMotor : MonoBehaviour
    {
        public enum AIStates { Idle, Chase }
        public AIStates currentState = AIStates.Chase;
        public NavMeshAgent agent;
    }

    public class AIController : AIMotor
    {
        void Awake() { agent = GetComponent<NavMeshAgent>(); }

        void Update()
        {
            if (currentState == AIStates.Idle && agent != null) agent.Stop();
        }
    }
}
