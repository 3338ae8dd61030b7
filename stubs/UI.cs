// Stand-in for Unity's UI, events, event system, scene manager and TextMesh Pro, not Unity:
// the members that the game's scripts and the start call.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke() => calls.ToList().ForEach(call => call());
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0) => calls.ToList().ForEach(call => call(arg0));
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
    }

    public class Button : Behaviour, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        /// <summary>
        /// Raises onClick with no further check, unlike Unity's Button, which acts only on a
        /// left-button click while the button is active and interactable.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) => onClick.Invoke();
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

    /// <summary>
    /// Only two trigger types exist here, unlike Unity's EventTriggerType, which also lists enter,
    /// exit, click, drag, scroll and more; the EventTrigger below answers only these two.
    /// </summary>
    public enum EventTriggerType { PointerDown, PointerUp }

    /// <summary>
    /// Calls the entries set for a pointer down or up on its object.
    /// </summary>
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        public void OnPointerDown(PointerEventData eventData) => Execute(EventTriggerType.PointerDown, eventData);

        public void OnPointerUp(PointerEventData eventData) => Execute(EventTriggerType.PointerUp, eventData);

        private void Execute(EventTriggerType id, BaseEventData eventData) =>
            triggers.Where(entry => entry.eventID == id).ToList().ForEach(entry => entry.callback.Invoke(eventData));
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T>(T handler, BaseEventData eventData);

        public static readonly EventFunction<IPointerDownHandler> pointerDownHandler = (h, d) => h.OnPointerDown((PointerEventData)d);
        public static readonly EventFunction<IPointerUpHandler> pointerUpHandler = (h, d) => h.OnPointerUp((PointerEventData)d);
        public static readonly EventFunction<IPointerClickHandler> pointerClickHandler = (h, d) => h.OnPointerClick((PointerEventData)d);
        public static readonly EventFunction<IPointerEnterHandler> pointerEnterHandler = (h, d) => h.OnPointerEnter((PointerEventData)d);
        public static readonly EventFunction<IPointerExitHandler> pointerExitHandler = (h, d) => h.OnPointerExit((PointerEventData)d);

        /// <summary>
        /// The object itself or its first parent that has an active, enabled handler of type T.
        /// </summary>
        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            for (Transform t = root.transform; t != null; t = t.parent)
            {
                if (Handlers<T>(t.gameObject).Any())
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        /// <summary>
        /// Sends the event to every handler on the object that GetEventHandler finds.
        /// </summary>
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            GameObject target = GetEventHandler<T>(root);
            if (target != null)
            {
                foreach (T handler in Handlers<T>(target).ToList())
                {
                    Engine.Guard(() => functor(handler, eventData));
                }
            }
            return target;
        }

        private static IEnumerable<T> Handlers<T>(GameObject go) =>
            go.components.Where(c => !(c is Behaviour b) || b.isActiveAndEnabled).OfType<T>();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
    }

    public class TMP_InputField : Behaviour
    {
        public string text = "";
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();
    }
}
