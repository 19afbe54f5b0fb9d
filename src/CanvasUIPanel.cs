/*
 * A panel switched through a CanvasGroup; disabling it clears interaction and raycast blocking and
 * makes it fully transparent.
 */
using UnityEngine;
// Panel controller wich enable or disable CanvasGroup
public class CanvasUIPanel : UIPanel {

    [SerializeField]
    private CanvasGroup canvas;

    public bool Interactable
    {
        get { return canvas.interactable; }
        set {
                canvas.interactable = value;
                // Raycasts are turned off as well, so the invisible panel does not catch pointer
                // events.
                canvas.blocksRaycasts = value;
                canvas.alpha = value ? 1.0f : DISABLE_ALPHA;
            }
    }

    public float Alpha
    {
        get { return canvas.alpha; }
        set { canvas.alpha = value; }
    }

    private const float DISABLE_ALPHA = 0.0f;
}
