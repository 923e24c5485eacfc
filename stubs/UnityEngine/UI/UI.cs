// Stand-ins for Unity's UI components (Text, Slider, Image, Button) and the EventSystem's selection:
// they keep their state; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Transform rectTransform { get { return transform; } }
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// Changing minValue or maxValue here does not re-clamp the held value, as Unity's Slider
        /// does.
        /// </summary>
        public float minValue, maxValue = 1f;
        float current;
        public float value { get { return current; } set { current = Mathf.Clamp(value, minValue, maxValue); } }
    }

    public class Button : Behaviour
    {
        public void Select() { EventSystem.current.currentSelectedGameObject = gameObject; }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        public GameObject currentSelectedGameObject { get; internal set; }
    }
}
