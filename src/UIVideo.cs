/*
 * Video panel that raises onPointerClick when clicked. On hide it releases its render texture,
 * freeing the texture's hardware memory.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIVideo : UIPanel, IPointerClickHandler
{
    [SerializeField]
    private RenderTexture rt;

    public event Action onPointerClick;

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
        rt.Release();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onPointerClick == null) {
            return;
        }
        onPointerClick.Invoke();
    }
}
