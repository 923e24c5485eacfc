// Stand-ins for Unity's physics, navigation, animation and audio components: plain state and
// motion, no rendering or sound (a played sound is printed).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;
        public bool freezeRotation;
        public void AddForce(Vector3 force) { if (!isKinematic) velocity = velocity + force * (Engine.FrameSeconds / mass); }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        internal virtual bool Overlaps(Collider other) { return false; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal Vector3 WorldCenter { get { return transform.position + transform.rotation * center; } }
        internal override bool Overlaps(Collider other)
        {
            return other is SphereCollider s && Vector3.Distance(WorldCenter, s.WorldCenter) <= radius + s.radius;
        }
    }

    public class Collision
    {
        public Collision(Collider other) { collider = other; }
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    internal static class Physics
    {
        internal static void Step(float dt)
        {
            foreach (var g in new List<GameObject>(Engine.SceneObjects))
            {
                if (!g.activeInHierarchy) continue;
                var body = g.GetComponent<Rigidbody>();
                if (body != null && !body.isKinematic)
                {
                    if (body.useGravity) body.velocity = body.velocity + new Vector3(0, -9.81f, 0) * dt;
                    g.transform.position = g.transform.position + body.velocity * dt;
                }
                var agent = g.GetComponent<NavMeshAgent>();
                if (agent != null && agent.enabled) agent.Move(dt);
            }
        }
    }

    /// <summary>Walks the straight line to its destination at speed, facing its way.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        bool hasDestination, stopped;
        Vector3 target;
        public Vector3 destination { get { return target; } set { SetDestination(value); } }
        public bool SetDestination(Vector3 value) { target = value; hasDestination = true; return true; }
        public float remainingDistance { get { return hasDestination ? Vector3.Distance(transform.position, target) : 0f; } }
        public void Stop() { stopped = true; }
        public void Resume() { stopped = false; }
        public bool isStopped { get { return stopped; } }
        internal void Move(float dt)
        {
            if (!hasDestination || stopped) return;
            var from = transform.position;
            var dir = target - from;
            dir.y = 0;
            if (dir.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(dir);
            transform.position = Vector3.MoveTowards(from, target, speed * dt);
        }
    }

    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    /// <summary>Keeps its parameters and IK goals; a curve-driven float is set by the host.</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        internal override void AfterClone() { parameters = new Dictionary<string, object>(parameters); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out var v) && v is float f ? f : 0f; }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 position) { parameters["IK " + goal] = position; }
        public void SetIKPositionWeight(AvatarIKGoal goal, float weight) { parameters["IK weight " + goal] = weight; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        AudioClip playing;
        public void Play()
        {
            if (!isPlaying || playing != clip) Debug.Log("[sound] " + gameObject.name + " plays " + (clip == null ? "nothing" : clip.name));
            isPlaying = true;
            playing = clip;
        }
        public void Stop() { isPlaying = false; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Debug.Log("[sound] " + (clip == null ? "nothing" : clip.name) + " at " + position);
        }
    }
}
