/*
 * An info panel for placing a node. Show and Apply(node) store the node. Apply spends the first
 * level's mineral cost, starts building, ends object dragging and hides the panel. On a collision
 * or too few minerals it instead plays an error sound and shows the panel again. Cancel adds a
 * sound to the base cancel.
 */
using UnityEngine;
using System;

public class BuyMenu : UIWorldInfoPanel
{

    public PlayableClip buyClip;
    public PlayableClip cancelClip;
    public PlayableClip errClip;

    private NodeBehaviour node;
    public event Action onShow;
    public event Action onHide;


    public void Apply(NodeBehaviour node)
    {
        spaceObj = this.node = node;
        Apply();
    }

    public void Show(NodeBehaviour node)
    {
        base.Show(node);
        spaceObj = this.node = node;
    }

    public void Apply()
    {
        // Collision is checked first, so minerals are never spent on a node that is colliding.
        if (!node.IsCollided && Game.Instance.resources.TryToSpend(ResourceType.MINERAL, node.objectData.levels[0].mineralsRequired))
        {
            node.StartBuilding();
            WorldInputsManager.Instance.DisableObjectDraggingControls();
            Hide();
            buyClip.Play();

        }
        else
        {
            errClip.Play();
            Show(node);
        }
    }

    public override void Cancel()
    {
        base.Cancel();
        cancelClip.Play();
    }
}
