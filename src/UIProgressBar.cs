/*
 * Progress bar that divides a value by maxValue, clamps it to 0..1 and sets the bar image's width
 * to that fraction of maxLength.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIProgressBar : UIPanel
{
    [SerializeField]
    protected Image barImage;
    [SerializeField]
    protected float maxLength;

    protected float maxValue = 1;

    public virtual void SetProgress(float progress)
    {
        // Progress 0.3 with maxValue 1 gives 0.3, while 1.5 clamps to 1.
        float normalizedValue = Mathf.Clamp(progress / maxValue, 0, 1);
        ChangeViewState(normalizedValue);
    }

    protected virtual void ChangeViewState(float normalizedValue)
    {
        barImage.rectTransform.sizeDelta = new Vector2(maxLength * normalizedValue, barImage.rectTransform.sizeDelta.y);
    }
}
