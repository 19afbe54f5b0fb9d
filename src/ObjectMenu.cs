/// <summary>
/// A world-anchored menu for a clicked object that closes when another object is clicked. For a
/// node, it tracks the node so the menu shows again when a process finishes and hides when the node
/// is destroyed. It subscribes only when the node differs from the tracked one, so re-showing
/// causes no double subscription. Hide unsubscribes and forgets the node.
/// </summary>
public class ObjectMenu : UIWorldInfoPanel
{
	private NodeBehaviour nodeObj;

	public void OnWorldClick(IClickableWorldObject clickObject)
	{
		if (!ReferenceEquals(clickObject, spaceObj))
		{
			if (gameObject.activeSelf)
				Hide();
		}
	}

	public override void Show(SpaceObjectBehaviour spaceObj)
	{
		base.Show(spaceObj);

		var node = this.spaceObj as NodeBehaviour;

		if(node != null && node != nodeObj)
		{
			nodeObj = node;
			nodeObj.onProcessProgressChanged += OnNodeProcessChanged;
			nodeObj.onDestroy += Hide; 
		}
	}

	public override void Hide()
	{
		base.Hide();

		if (nodeObj != null)
		{
			nodeObj.onProcessProgressChanged -= OnNodeProcessChanged;
			nodeObj.onDestroy -= Hide;
			nodeObj = null;
		}
	}

	private void OnNodeProcessChanged(NodeBehaviour node, Process p)
	{
		if (!p.IsBusy)
			Show(node);
	}

	public override void Cancel()
	{
		Hide();
	}
}
