/*
 * Holds name, price, percent bar and button references for subclasses; it has no behaviour of its
 * own.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressButton : BaseBehaviour
{
	[SerializeField]
	protected Text nameLabel;
	[SerializeField]
	protected Text priceLabel;
	[SerializeField]
	protected PercentProgressBar progressBar;
	[SerializeField]
	protected Button button;
}
