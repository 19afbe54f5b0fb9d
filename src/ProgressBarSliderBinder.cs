/*
 * Drives a progress bar from a slider while enabled. The bar follows each value change and is also
 * synced once on enable, because no change event fires for the starting value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBarSliderBinder : MonoBehaviour
{
	[SerializeField]
	private Slider slider;
	[SerializeField]
	private UIProgressBar prorgessBar;

	private void OnEnable()
	{
		slider.onValueChanged.AddListener(prorgessBar.SetProgress);
		prorgessBar.SetProgress(slider.value);
	}

	private void OnDisable()
	{
		slider.onValueChanged.RemoveListener(prorgessBar.SetProgress);
	}
}
