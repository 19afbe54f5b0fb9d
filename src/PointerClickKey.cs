/*
 * On its key, sends a pointer click with fresh event data to the IPointerClickHandler components
 * on its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PointerClickKey : ActionKeyBase
{
    protected override void MakeAction()
    {
        ExecuteEvents.Execute<IPointerClickHandler>(gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
    }
}
