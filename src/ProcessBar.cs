/*
 * A bar for node processes; its UpdateBar only defers to ObjectBar.
 */
using UnityEngine.UI;

public class ProcessBar : ObjectBar
{
	private Text text;

	public override void UpdateBar(float val)
	{
		base.UpdateBar(val);
	}
}
