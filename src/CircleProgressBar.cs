/*
 * Draws progress by setting the image fill amount to the normalized value.
 */
using UnityEngine;

public class CircleProgressBar : UIProgressBar
{
    protected override void ChangeViewState(float normalizedValue)
    {
        barImage.fillAmount = normalizedValue;
    }
}
