// Stand-in for the game engine's UI, events and event system (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems): the components hold their state and raise their events; nothing is drawn
// and no layout is computed.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        [SerializeField] List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [SerializeField] List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public interface ISelectHandler
    {
        void OnSelect(BaseEventData eventData);
    }

    public interface IDeselectHandler
    {
        void OnDeselect(BaseEventData eventData);
    }

    public enum EventTriggerType { PointerDown, PointerUp }

    /// <summary>Pointer down and up entries, raised by OnPointerDown and OnPointerUp.</summary>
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

        public void OnPointerDown(BaseEventData eventData) => Raise(EventTriggerType.PointerDown, eventData);
        public void OnPointerUp(BaseEventData eventData) => Raise(EventTriggerType.PointerUp, eventData);

        void Raise(EventTriggerType type, BaseEventData eventData)
        {
            foreach (Entry entry in triggers)
            {
                if (entry.eventID == type)
                {
                    entry.callback.Invoke(eventData);
                }
            }
        }
    }

    /// <summary>
    /// Holds the selection. On the gamepad's Left and Right it follows the selected Selectable's
    /// explicit navigation; on Submit it clicks the selected Button.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject { get; private set; }

        void OnEnable()
        {
            current = this;
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            if (selected == currentSelectedGameObject)
            {
                return;
            }
            BaseEventData data = new BaseEventData();
            if (currentSelectedGameObject != null)
            {
                foreach (IDeselectHandler handler in currentSelectedGameObject.GetComponents<IDeselectHandler>())
                {
                    handler.OnDeselect(data);
                }
            }
            currentSelectedGameObject = selected;
            if (selected != null)
            {
                foreach (ISelectHandler handler in selected.GetComponents<ISelectHandler>())
                {
                    handler.OnSelect(data);
                }
            }
        }

        void Update()
        {
            UI.Selectable selected = currentSelectedGameObject == null ? null : currentSelectedGameObject.GetComponent<UI.Selectable>();
            if (selected == null || !currentSelectedGameObject.activeInHierarchy)
            {
                return;
            }
            UI.Navigation navigation = selected.navigation;
            // Only explicit left and right links are followed, on the Left and Right buttons, and
            // the default Mode here is None. Unity's input module also moves up and down, and it
            // finds neighbours under Automatic navigation, which is Unity's default.
            UI.Selectable next = navigation.mode != UI.Navigation.Mode.Explicit ? null
                : Input.GetButtonDown("Left") ? navigation.selectOnLeft
                : Input.GetButtonDown("Right") ? navigation.selectOnRight : null;
            if (next != null && next.gameObject.activeInHierarchy)
            {
                next.Select();
            }
            else if (Input.GetButtonDown("Submit") && selected is UI.Button button && button.interactable)
            {
                button.onClick.Invoke();
            }
        }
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

    public class Image : Graphic { }

    [Serializable]
    public struct Navigation
    {
        public enum Mode { None, Explicit }

        public Mode mode;
        public Selectable selectOnLeft;
        public Selectable selectOnRight;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public Navigation navigation;

        public void Select()
        {
            EventSystem.current?.SetSelectedGameObject(gameObject);
        }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        [SerializeField] bool m_IsOn;

        public bool isOn
        {
            get => m_IsOn;
            // Setting isOn here only stores the value, while Unity's Toggle also raises
            // onValueChanged and updates its toggle group.
            set => m_IsOn = value;
        }
    }

    public class Slider : Selectable
    {
        /// <summary>
        /// A plain field in this stub, with no clamping and no event, while Unity's Slider clamps
        /// value to its range and raises onValueChanged.
        /// </summary>
        public float value;
    }

    public class ScrollRect : MonoBehaviour
    {
        public float horizontalNormalizedPosition;
    }

    public static class LayoutRebuilder
    {
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }
}
