using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets the colour or the alpha of a group of graphics at once. Setting the colour sets its alpha
/// too.
/// </summary>
public class UIMultiGraphics : MonoBehaviour
{
    [SerializeField]
    private Graphic[] graphics;

    public float Alpha
    {
        set
        {
            for (int i = 0; i < graphics.Length; i++)
            {
                var color = graphics[i].color;
                color.a = value;
                graphics[i].color = color;
            }
        }
    }

    public Color Color
    {
        set
        {
            for (int i = 0; i < graphics.Length; i++)
                graphics[i].color = value;
        }
    }
}
