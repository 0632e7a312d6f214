// Stand-in for the Unity engine (not the real thing): UI components, events and the event system's
// pointer calls, which the host makes for a user's clicks and touches.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> _listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { _listeners.Add(call); }
        public void Invoke() { foreach (var call in _listeners.ToArray()) call(); }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { _listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (var call in _listeners.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick }

    public class EventTrigger : MonoBehaviour
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        void Execute(EventTriggerType id, BaseEventData data)
        {
            foreach (var entry in triggers.ToArray())
                if (entry.eventID == id) entry.callback.Invoke(data);
        }

        public virtual void OnPointerEnter(PointerEventData eventData) { Execute(EventTriggerType.PointerEnter, eventData); }
        public virtual void OnPointerExit(PointerEventData eventData) { Execute(EventTriggerType.PointerExit, eventData); }
        public virtual void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
        /// <summary>
        /// No click handler exists here, so PointerClick entries never run, unlike Unity's
        /// EventTrigger.
        /// </summary>
        public virtual void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>Presses the button only while it is active and enabled.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Unity also requires the button to be interactable and the click to be a left click;
            // this stub checks neither.
            if (isActiveAndEnabled) onClick.Invoke();
        }
    }
}
