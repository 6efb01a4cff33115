// Stand-in for the engine's UI and event types (UnityEngine.UI, UnityEngine.Events). Nothing is drawn:
// texts and images keep what they were given; a button's click event calls its listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// UI components are plain fields; a cloned Button gets its own copy of the onClick listeners,
    /// so listeners added later reach only one copy.
    /// </summary>
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
        internal UnityEvent Copy()
        {
            var copy = new UnityEvent();
            copy.listeners.AddRange(listeners);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public UnityEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;

        internal override void OnCloned()
        {
            base.OnCloned();
            onClick = onClick.Copy();
        }
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class ScrollRect : Behaviour { }
}
