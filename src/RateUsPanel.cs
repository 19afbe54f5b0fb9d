/// <summary>
/// Keeps the rate action given to Show; the rate button runs it if one is set, then closes the
/// panel.
/// </summary>
public class RateUsPanel : UIPanel
{
	private RateGameAction rateAction;

	public void Show(RateGameAction n_rateAction)
	{
		rateAction = n_rateAction;
		Show();
	}

	public void RateButtonClick()
	{
		if (rateAction != null)
			rateAction.Rate();

		Hide();
	}
}
