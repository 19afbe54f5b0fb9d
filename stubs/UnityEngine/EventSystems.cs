// Stand-in for the Unity engine: the event system. There are no raycasts: the host delivers a
// click to a named object, and the event system reports the pointer over the UI while it does.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        public int pixelDragThreshold = 5;
        internal static bool pointerOverUI;

        public bool IsPointerOverGameObject() => pointerOverUI;

        protected override void OnEnable()
        {
            base.OnEnable();
            current = this;
        }

        /// <summary>Sends a pointer click to the object's click handlers, as a tap on it would.</summary>
        public static bool Click(GameObject target)
        {
            pointerOverUI = true;
            try { return ExecuteEvents.Execute<IPointerClickHandler>(target, new PointerEventData(current), ExecuteEvents.pointerClickHandler); }
            finally { pointerOverUI = false; }
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerClickHandler> pointerClickHandler => (h, d) => h.OnPointerClick((PointerEventData)d);

        /// <summary>Calls the function on every active handler of the object; true when one was
        /// found.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            bool handled = false;
            if (target == null || !target.activeInHierarchy) return false;
            foreach (var handler in target.GetComponents<T>())
            {
                if (handler is Behaviour b && !b.isActiveAndEnabled) continue;
                functor(handler, eventData);
                handled = true;
            }
            return handled;
        }
    }
}
