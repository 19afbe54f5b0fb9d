/*
 * Info panel placed on a world object. Show clears earlier helpers, stores the object, spawns node
 * circles when the object is a node and moves everything to the object. Hide and Cancel return the
 * spawned helpers to the pool, and Cancel also destroys the shown object and turns off dragging.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIWorldInfoPanel : UIPanel
{
    protected SpaceObjectBehaviour spaceObj;
    private List<BaseBehaviour> tempSpawnedObjects = new List<BaseBehaviour>();

    public virtual void Show(SpaceObjectBehaviour spaceObj)
    {
        base.Show();
        // Clearing first keeps circles from a previously shown node from piling up.
        Clear();
        this.spaceObj = spaceObj;

        var node = spaceObj as NodeBehaviour;
        if (node != null) {
            tempSpawnedObjects.AddRange(NodeCirclesFactory.Create(node));
        }

        Redraw();
    }

    public void Hide(SpaceObjectBehaviour spaceObj)
    {
        Hide();
    }

    public override void Hide()
    {
        base.Hide();
        spaceObj = null;
        Clear();
    }

    protected virtual void Clear()
    {
        for (int i = 0; i < tempSpawnedObjects.Count; i++) {
            PoolManager.PushToPool(tempSpawnedObjects[i]);
        }
        tempSpawnedObjects.Clear();
    }

    public virtual void Cancel()
    {
        if (spaceObj != null) {
            spaceObj.DestroyImmediate();
        }

        // The input manager may be absent, so it is checked before dragging is disabled.
        var inputManager = MonoSingletone<WorldInputsManager>.Instance;
        if (inputManager != null) {
            inputManager.DisableObjectDraggingControls();
        }
        Hide();
    }

    protected virtual void Redraw()
    {
        if (spaceObj != null) {
            transform.position = spaceObj.transform.position;
            // Spawned helpers are moved to the object's position along with the panel.
            for (int i = 0; i < tempSpawnedObjects.Count; i++) {
                tempSpawnedObjects[i].transform.position = spaceObj.transform.position;
            }
        }
    }
}
