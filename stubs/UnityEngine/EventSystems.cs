// Stand-in for the Unity engine: the event system. There are no raycasts: the host names the
// object that a touch clicks, and the event system reports the pointer over the UI during that
// touch and delivers the click in its Update on the frame the touch ends.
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

        /// <summary>The UI object under the current touch, set by the host.</summary>
        public static GameObject pointerTarget;
        private static bool clickDelivered;

        public bool IsPointerOverGameObject() => pointerTarget != null;

        protected override void OnEnable()
        {
            base.OnEnable();
            current = this;
        }

        /// <summary>True when the last touch that ended on a UI object reached a click handler.</summary>
        public static bool LastClickHandled { get; private set; }

        private void Update()
        {
            if (pointerTarget == null || Input.touchCount == 0 || Input.GetTouch(0).phase != TouchPhase.Ended || clickDelivered) return;
            clickDelivered = true;
            LastClickHandled = ExecuteEvents.Execute<IPointerClickHandler>(pointerTarget, new PointerEventData(this), ExecuteEvents.pointerClickHandler);
        }

        /// <summary>The host starts a touch on a UI object; null when the touch is over the world.</summary>
        public static void PointAt(GameObject target)
        {
            pointerTarget = target;
            clickDelivered = false;
            LastClickHandled = false;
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
