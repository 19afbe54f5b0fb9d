using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Round gauge of the info panel: the object's icon in a colour, filled by current over max, with
/// the values as text.
/// </summary>
public class ObjectInfoCircleProgress : MonoBehaviour
{
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Image fill;
    [SerializeField]
    private Text valueText;

    private const string VALUE_FORMAT = "{0}/{1}";

    public void Init(Color color, Sprite icon)
    {
        this.icon.sprite = icon;
        this.icon.color = fill.color = color;
    }

    public void SetValues(float current, float max)
    {
        fill.fillAmount = max > 0 ? current / max : 0.0f;
        valueText.text = string.Format(VALUE_FORMAT, Mathf.CeilToInt(current), Mathf.CeilToInt(max));
    }
}
