using UnityEngine;

/// <summary>
/// Basic panel: shown while its object is active.
/// </summary>
public class UIPanel : MonoBehaviour
{
    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    protected virtual void OnEnable()
    {
    }
}
