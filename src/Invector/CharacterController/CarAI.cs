namespace Invector.CharacterController
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class CarAI : MonoBehaviour
    {

        private CarControllerSight enemySight;               // Reference to the EnemySight script.
        private NavMeshAgent nav;                               // Reference to the nav mesh agent.
        private Transform player;                               // Reference to the player's transform.
        private float chaseTimer;                               // A timer for the chaseWaitTime.
        private float patrolTimer;                              // A timer for the patrolWaitTime.
        private int wayPointIndex;
        public float patrolSpeed = 2f;                          
        public float chaseSpeed = 5f;                           
        public float chaseWaitTime = 5f;                        
        public float patrolWaitTime = 1f;                       
        public float deadZone = 5f;
        public Transform[] patrolWayPoints;
        public GameObject[] wheels;

        public float bust_time;
        public float cool_time;
        float bust;
        float cool;
        bool hide;
        bool busting;
        bool b;

        private bool lo = true;
        private bool sound = true;

        void Awake()
        {
            enemySight = GetComponent<CarControllerSight>();
            nav = GetComponent<NavMeshAgent>();
        }

        private void Start()
        {
            GetComponent<AudioSource>().Play();
        }

        void Update()
        {
            print(GetComponent<AudioSource>().isPlaying);
            // The player is read from CarControllerSight again every frame.
            player = GetComponent<CarControllerSight>().player.transform;
            if(Level_Changer.busted)
            {
                GetComponent<AudioSource>().Stop();
            }
            if (enemySight.playerInSight)
            {
                Shooting();
                StopCoroutine("CoolDownTime");
                if (!busting)
                {
                    // bust grows 0.01 per frame in sight, so it takes bust_time / 0.01 frames. For
                    // example, bust_time 3 needs 300 frames, and the real time depends on frame
                    // rate.
                    bust = bust + 0.01f;
                    // cool only falls while above 0.01, so this never drives it much below zero.
                    cool = cool > 0.01 ? cool - 0.01f : cool;
                    if (bust >= bust_time)
                    {
                        // busting stops bust from growing until sight is lost and bust starts to
                        // decay again.
                        busting = true;
                        Level_Changer.busted = true;
                        GetComponent<AudioSource>().Stop();
                        print("Player Busted " + Level_Changer.busted);
                        Level_Changer.levelfailed = 3;
                    }
                }
            }
            // Seeing the player stops the car. Being detected but out of sight makes it chase.
            // Otherwise it patrols.
            if (enemySight.playerdetect && !enemySight.playerInSight)
            {
                if (bust > 0.01)
                {
                    bust -= 0.01f;
                    cool = cool > 0.01f ? cool - 0.01f : cool;
                    busting = false;
                }
                Chasing();
                StopCoroutine("CoolDownTime");
            }
            else if (!enemySight.playerInSight && patrolWayPoints.Length > 1)
            {
                Patrolling();
                print("Patrol");
            }
            // The agent is halted whenever it is within stopping distance. Chasing resumes it when
            // the target is farther away; Patrolling resumes it on every call.
            if (nav.remainingDistance <= nav.stoppingDistance)
            {
                nav.Stop();
            }
        }

        void Shooting()
        {
            if (!gameObject.GetComponent<AudioSource>().isPlaying && !Level_Changer.busted)
            {
                gameObject.GetComponent<AudioSource>().Play();
            }
            nav.Stop();
            // lo makes this car add to Level_Changer.policeCars only once, whether it first shoots
            // or chases.
            if (lo)
            {
                Level_Changer.policeCars += 1;
                hide = true;
                lo = false;
            }

        }

        void Chasing()
        {
            if(!gameObject.GetComponent<AudioSource>().isPlaying && !Level_Changer.busted)
            {
                gameObject.GetComponent<AudioSource>().Play();
            }
            if (nav.remainingDistance > nav.stoppingDistance)
            {
                nav.Resume();
            }
            nav.SetDestination(player.position);
            moving();
            nav.speed = chaseSpeed;
            if (lo)
            {
                Level_Changer.policeCars += 1;
                hide = true;
                lo = false;
            }

        }

        void Patrolling()
        {
            print("Patrolling");
            nav.speed = patrolSpeed;
            moving();
            if (nav.remainingDistance < nav.stoppingDistance)
            {
                // The car waits patrolWaitTime at a waypoint before moving on. The index wraps
                // after the last, so three waypoints go 0, 1, 2, 0.
                patrolTimer += Time.deltaTime;
                if (patrolTimer >= patrolWaitTime)
                {
                    if (wayPointIndex == patrolWayPoints.Length - 1)
                    {
                        wayPointIndex = 0;
                    }
                    else
                    {
                        wayPointIndex++;
                    }
                    patrolTimer = 0f;
                }
            }
            else
            {
                // The timer resets while travelling, so the wait counts from arrival.
                patrolTimer = 0f;
            }
            nav.destination = patrolWayPoints[wayPointIndex].position;
            nav.Resume();
        }

        void moving()
        {
            for (int i = 0; i < wheels.Length; i++)
            {
                // Wheels turn nav.speed degrees per frame about local X. At chase speed 5 that is
                // 5 degrees a frame.
                wheels[i].transform.Rotate(new Vector3(nav.speed, 0, 0));
            }
        }

        float FindAngle(Vector3 fromVector, Vector3 toVector, Vector3 upVector)
        {

            // If the vector the angle is being calculated to is 0...
            if (toVector == Vector3.zero)
            {
                // ... the angle between them is 0.
                return 0f;
            }

            // Find the angle between the vectors.
            float angle = Vector3.Angle(fromVector, toVector);

            // Find the cross product of the two vectors (this will point up if the velocity is to the right of forward).
            Vector3 normal = Vector3.Cross(fromVector, toVector);

            // The cross product of two vectors results in another vector perpendicular to both.
            // This vector is compared with the up direction to see if the velocity is to the left or right.
            angle *= Mathf.Sign(Vector3.Dot(normal, upVector));

            // The result is a signed angle in radians, so 90 degrees becomes about 1.571.
            angle *= Mathf.Deg2Rad;
            return angle;
        }

        IEnumerator CoolDownTime(float time)
        {
            print("In Corotine");
            yield return new WaitForSeconds(time);
            if(hide && !lo)
            {
                
            }
        }
    }
}
