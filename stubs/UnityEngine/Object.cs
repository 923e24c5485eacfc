// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour, with Unity's rules for activation, messages, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null)) return !Alive(b);
            if (ReferenceEquals(b, null)) return !Alive(a);
            return false;
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Clone(original, new Pose(position, rotation));
        }
        public static void Destroy(Object obj) { Engine.DestroyAtEndOfFrame(obj); }
    }

    internal struct Pose
    {
        public Vector3 position; public Quaternion rotation;
        public Pose(Vector3 p, Quaternion r) { position = p; rotation = r; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool prefab;
        /// <summary>
        /// This is a plain field, so any string is accepted. Unity throws when a tag that is not
        /// defined in its tag list is assigned.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            if (withTransform) { transform = new Transform(); Attach(transform); }
            Engine.objects.Add(this);
        }
        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is Transform t) transform = t;
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        internal bool InScene { get { return !destroyed && !transform.root.gameObject.prefab; } }

        public bool CompareTag(string t) { return tag == t; }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T found && !c.destroyed) return found;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public Component[] GetComponents(Type type)
        {
            return components.FindAll(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
        }
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            if (!Engine.loading && InScene && activeInHierarchy && c is Behaviour b) Engine.Activate(b);
            return c;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            var before = new List<GameObject>();
            foreach (var g in transform.Hierarchy()) if (g.activeInHierarchy) before.Add(g);
            active = value;
            if (Engine.loading || !InScene) return;
            foreach (var g in transform.Hierarchy())
            {
                bool was = before.Contains(g), now = g.activeInHierarchy;
                if (was == now) continue;
                foreach (var c in g.components.ToArray())
                {
                    if (!(c is Behaviour b)) continue;
                    if (now) Engine.Activate(b);
                    else Engine.Deactivate(b);
                }
            }
        }

        public static GameObject Find(string name)
        {
            // This matches the whole name exactly, so a path such as "Parent/Child" finds nothing
            // unless an object is literally named that way. Unity's GameObject.Find also accepts
            // hierarchy paths.
            foreach (var g in Engine.objects) if (g.name == name && g.InScene && g.activeInHierarchy) return g;
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var g in Engine.objects) if (g.tag == tag && g.InScene && g.activeInHierarchy) return g;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        internal virtual void AfterClone() { }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (Engine.loading || go == null || !go.InScene || !go.activeInHierarchy || !awoken) return;
                Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object waiting;
        internal float resumeAt;
        internal int yieldedIn;
        internal bool stopped;
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
