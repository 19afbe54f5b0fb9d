using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A node's upgrade level out of its maximum; SetValue takes both zero-based.
/// </summary>
public class LevelProgressBar : UIPanel
{
    [SerializeField]
    private Image fill;
    [SerializeField]
    private Text levelText;

    private const string LEVEL_FORMAT = "{0}/{1}";

    public void SetValue(int value, int max)
    {
        fill.fillAmount = max > 0 ? value / (float)max : 0.0f;
        levelText.text = string.Format(LEVEL_FORMAT, value + 1, max + 1);
    }
}
