using UnityEngine;

/// <summary>
/// Shown while an object is dragged into place; its cancel drops the dragged object.
/// </summary>
public class ObjectDragUI : UIPanel
{
    public void Cancel()
    {
        MonoSingletone<WorldInputsManager>.Instance.CancelDrag();
    }
}
