/*
 * A button with a label and a price text; the info panel writes the recycle reward into the price.
 */
using UnityEngine;
using UnityEngine.UI;

public class PriceButton : MultiImageButton
{
	public Text label;
	public Text price;
}
