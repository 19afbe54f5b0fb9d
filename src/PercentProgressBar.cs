/*
 * A progress bar that also prints its value as a whole percent of maxValue, shown and hidden
 * together with the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class PercentProgressBar : UIProgressBar
{
	[SerializeField]
	private Text percentText;

	private const string TEXT_FORMAT = "{0} %";

	public override void SetProgress(float progress)
	{
		base.SetProgress(progress);

		// The percentage is floored: 37 of a maximum of 50 gives "74 %".
		percentText.text = string.Format(TEXT_FORMAT, Mathf.FloorToInt(100 * progress / maxValue).ToString());
	}

	public override void Show()
	{
		base.Show();

		percentText.gameObject.SetActive(true);
	}

	public override void Hide()
	{
		base.Hide();

		percentText.gameObject.SetActive(false);
	}
}
