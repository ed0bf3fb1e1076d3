// Stand-in for Unity's UI (uGUI), EventSystems and Events: RectTransform, texts, images, buttons with
// their click events, pointer event handlers and triggers, and the vertex effect base. Nothing is drawn;
// the host reads texts and sends clicks and pointer events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        /// <summary>
        /// This stub reads and writes localPosition's x and y directly. In Unity, anchoredPosition
        /// is the pivot's offset from the anchors, which matches localPosition only in some
        /// layouts.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> calls = new List<Delegate>();

        internal static T CopyOf<T>(T e) where T : UnityEventBase, new()
        {
            var copy = new T();
            if (e != null) copy.calls.AddRange(e.calls);
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray()) call();
        }
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.Events;

    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        void OnEnable() { current = this; }
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped here, while Unity's BaseEventData keeps it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public enum EventTriggerType { PointerDown, PointerUp }

    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerDown;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (var entry in triggers.ToArray())
                if (entry.eventID == id) entry.callback.Invoke(eventData);
        }

        public virtual void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
        public virtual void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }

        protected internal override void OnCloned()
        {
            var own = new List<Entry>();
            foreach (var e in triggers)
                own.Add(new Entry { eventID = e.eventID, callback = UnityEventBase.CopyOf(e.callback) });
            triggers = own;
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    // No mesh is built here: a caller hands vertex effects the vertices, as Unity's renderer would.
    public abstract class Graphic : UIBehaviour
    {
        /// <summary>
        /// This stub does nothing, whereas in Unity the call marks the mesh for rebuilding, which
        /// runs vertex effects again.
        /// </summary>
        public virtual void SetVerticesDirty() { }
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
        public TextAnchor alignment = TextAnchor.UpperLeft;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public struct UIVertex
    {
        public Vector3 position;
    }

    public abstract class BaseVertexEffect : UIBehaviour
    {
        protected Graphic graphic { get { return GetComponent<Graphic>(); } }

        public abstract void ModifyVertices(List<UIVertex> verts);
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite;
        public Sprite pressedSprite;
        public Sprite disabledSprite;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public SpriteState spriteState;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        protected internal override void OnCloned() { onClick = UnityEventBase.CopyOf(onClick); }
    }
}
