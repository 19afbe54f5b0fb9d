/*
 * A minimap marker that shows or hides its game object, tints its icon and places itself by
 * anchored position.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniMapDot : BaseBehaviour{

    [SerializeField]
    UIMultiGraphics icon;

    [SerializeField]
    RectTransform m_rectTransform;

    public RectTransform RectTransform{
        get{ return m_rectTransform; }
        private set{ m_rectTransform = value; }
    }

    /// <summary>
    /// Reads activeSelf, so it can be true while a parent is inactive.
    /// </summary>
    public bool Active {
        get{
            return gameObject.activeSelf;
        }
        set {
            gameObject.SetActive (value);
        }
    }

    /// <summary>
    /// Only tints the icon grey; the game object stays active.
    /// </summary>
    public void SetInactive()
    {
        SetColor (Color.grey);
    }

    public void SetColor(Color color)
    {
        icon.Color = color;
    }

    public void SetPosition( Vector2 pos )
    {
        RectTransform.anchoredPosition = pos;
    }

}
