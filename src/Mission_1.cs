/*
 * Drives dialogs from map and objective events. It counts finished nodes: the first shows the
 * miner dialog, and a later finished node that is a Miner shows the upgrade dialog. Any resource
 * object running empty shows the asteroids dialog. Once the resource objective passes 350, it
 * plays the asteroids dialog if still unseen, then the end dialog. Resource objects that exist at
 * Init and those added later are both hooked. Winning unlocks the laser turret research before the
 * base win logic runs.
 */
using UnityEngine;

public class Mission_1 : MissionBase
{
	public DialogData startDialog;
	public DialogData minerDialog;
	public DialogData upgradeDialog;
	public DialogData asteroidsDialog;
	public DialogData endDialog;

	private ResourceObjective resObjective;
	private int nodesBuilded;

	public override void Init ()
	{
		base.Init ();
		nodesBuilded = 0;
		// resObjective is used here and in Dispose without a null check, so the mission needs a
		// ResourceObjective.
		resObjective = GetObjective<ResourceObjective> ();
		Game.Instance.map.onResourceObjectAdded += OnResourceObjectAdded;
		Game.Instance.map.onResourceObjectRemoved += OnResourceObjectRemoved;

		Game.Instance.map.onNodeBehaviourAdded += OnNodeAdded;
		Game.Instance.map.onNodeBehaviourRemoved += OnNodeRemoved;
		resObjective.onResourceProgressChanged += OnResourceObjectiveCountChanged;

		// Resources already on the map get the handler here; resources added later get it through
		// OnResourceObjectAdded.
		for(int i = 0; i < Game.Instance.map.Resources.Count;i++)
		{
			Game.Instance.map.Resources[i].onEmpty += ShowAsteroidsDialog;
		}
	}

	public override void Dispose ()
	{
		base.Dispose ();
		Game.Instance.map.onResourceObjectAdded -= OnResourceObjectAdded;
		Game.Instance.map.onResourceObjectRemoved -= OnResourceObjectRemoved;
		resObjective.onResourceProgressChanged -= OnResourceObjectiveCountChanged;

		Game.Instance.map.onNodeBehaviourAdded -= OnNodeAdded;
		Game.Instance.map.onNodeBehaviourRemoved -= OnNodeRemoved;

		for (int i = 0; i < Game.Instance.map.Resources.Count; i++)
		{
			Game.Instance.map.Resources[i].onEmpty -= ShowAsteroidsDialog;
		}
	}

	private void OnNodeAdded(NodeBehaviour node) {
        node.onBuildingFinished += OnNodeBuilded;
    }

	private void OnNodeRemoved(NodeBehaviour node) {
        node.onBuildingFinished -= OnNodeBuilded;
	}

	private void OnNodeBuilded(NodeBehaviour node)
	{
		nodesBuilded++;
		// Each finished node is counted once. The second and later ones only start the upgrade
		// dialog when the node is a Miner and that dialog has not finished.
		if (nodesBuilded == 1)
			Game.Instance.dialogs.StartDialog(minerDialog);

		else if (nodesBuilded >= 2)
		{

			if(node as Miner != null)
				if (!upgradeDialog.IsFinished)
					Game.Instance.dialogs.StartDialog(upgradeDialog);
		}
	}

	private void OnResourceObjectiveCountChanged(int count)
	{
		// The test is strictly above 350: a count of 350 shows nothing, and 351 starts the
		// dialogs.
		if (count > 350)
		{
			// Once the end dialog has finished, further progress changes start nothing.
			if (!endDialog.IsFinished)
			{
				if (!asteroidsDialog.IsFinished)
				{
					Game.Instance.dialogs.StartDialog(asteroidsDialog);
				}
				
				Game.Instance.dialogs.StartDialog(endDialog);
			}
		}
	}

	private void OnResourceObjectAdded(ResourceObject resObj)
	{
		resObj.onEmpty += ShowAsteroidsDialog;
	}

	private void OnResourceObjectRemoved(ResourceObject resObj)
	{
		resObj.onEmpty -= ShowAsteroidsDialog;
	}

	private void ShowAsteroidsDialog()
	{
		// The asteroids dialog is skipped once either it or the end dialog has finished.
		if (!endDialog.IsFinished && !asteroidsDialog.IsFinished)
		{
			Game.Instance.dialogs.StartDialog(asteroidsDialog);
		}
	}

	public override void Begin ()
	{
		base.Begin ();
		Game.Instance.dialogs.StartDialog(startDialog);
	}

	public override void Win ()
	{
		// The unlock runs before base.Win.
		Game.Instance.researches.Unlock(ResearchType.LASER_TURRET);
		base.Win();
	}
}
