public static class InputsManager
{
    /// <summary>
    /// Порог распознавания перетаскивания на экране, в пикселях. 
    /// Чем больше значение, тем дальше надо сдвинуть курсор для перетаскивания.
    /// </summary>
    public const int DEFAULT_DRAG_THRESHOLD = 5;

    public static int DragThreshold 
    {
        // This needs an active EventSystem; EventSystem.current is read on every access.
        get{ return UnityEngine.EventSystems.EventSystem.current.pixelDragThreshold;}
        set{ UnityEngine.EventSystems.EventSystem.current.pixelDragThreshold = value;}
    }

    public static void UseDefaultDragThreshold()
    {
        UnityEngine.EventSystems.EventSystem.current.pixelDragThreshold = DEFAULT_DRAG_THRESHOLD;
    }
}
