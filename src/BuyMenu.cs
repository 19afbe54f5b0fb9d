using UnityEngine;
using System;

/// <summary>
/// Confirms or cancels placing a prebuilt node, charging minerals for its first level.
/// </summary>
public class BuyMenu : UIWorldInfoPanel
{

    public PlayableClip buyClip;
    public PlayableClip cancelClip;
    public PlayableClip errClip;

    private NodeBehaviour bld;
    public event Action onShow;
    public event Action onHide;


    public void Apply(NodeBehaviour bld)
    {
        spaceObj = this.bld = bld;
        Apply();
    }

    public void Show(NodeBehaviour bld)
    {
        base.Show(bld);
        // Set after base.Show, so the stored node is the one passed here.
        spaceObj = this.bld = bld;
    }

    public void Apply()
    {
        // A colliding placement is refused before any minerals are spent.
        if (!bld.IsCollided && Game.Instance.resources.TryToSpend(ResourceType.MINERAL, bld.objectData.levels[0].mineralsRequired))
        {
            bld.StartBuilding();
            WorldInputsManager.Instance.DisableObjectDraggingControls();
            Hide();
            buyClip.Play();

        }
        else
        {
            errClip.Play();
            // On failure the menu stays open on the same node so the player can move it or cancel.
            Show(bld);
        }
    }

    public override void Cancel()
    {
        base.Cancel();
        cancelClip.Play();
    }
}
