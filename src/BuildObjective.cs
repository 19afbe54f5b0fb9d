/*
 * Tracks how many finished structures of one type stand on the map, and completes once that count
 * reaches a target. Init counts once and subscribes to map events. When a node of the target type
 * is added, its building-finished event is hooked, and both that event and node removal trigger a
 * full recount. Dispose removes these subscriptions, including the one on every current structure.
 */
using UnityEngine;

public class BuildObjective : ObjectiveBase
{
    [SerializeField] protected SpaceObjectType targetStructureType;
    [SerializeField] protected int targetQuantity;
    
    public int CurrentQuantity { get; private set; }

    public override void Init()
    {
        base.Init();
        UpdateObjectiveProgress();

        Game.Instance.map.onNodeBehaviourAdded += OnPlayerStartedToBuildStructure;
        Game.Instance.map.onNodeBehaviourRemoved += OnNodeMapChanged;
    }
    public override void Dispose()
    {
        base.Dispose();
        Game.Instance.map.onNodeBehaviourAdded -= OnPlayerStartedToBuildStructure;    
        Game.Instance.map.onNodeBehaviourRemoved -= OnNodeMapChanged;
        for (int i = 0; i < Game.Instance.map.NodeStructures.Count; i++)
            Game.Instance.map.NodeStructures[i].onBuildingFinished -= OnNodeMapChanged;
    }

	private void OnPlayerStartedToBuildStructure(NodeBehaviour node) {
        if(node.ObjectType.Equals(targetStructureType)) {
            // Only nodes of the target type get the building-finished hook; removing a node of any
            // type still triggers a recount.
            node.onBuildingFinished += OnNodeMapChanged;
        }
    }

	private void OnNodeMapChanged(NodeBehaviour node) {
        // The same handler serves both node removal and building finished, so unsubscribing here
        // stops a finished or removed node from calling back again.
        node.onBuildingFinished -= OnNodeMapChanged;
        UpdateObjectiveProgress();
	}

    private void UpdateObjectiveProgress()
    {
        // Counts from scratch instead of adjusting a running total, so a removal and a finish go
        // through the same path.
        int count = 0;
        for (int i = 0; i < Game.Instance.map.NodeStructures.Count; i++)
        {
            if (Game.Instance.map.NodeStructures[i].ObjectType == targetStructureType && Game.Instance.map.NodeStructures[i].IsBuilded())
            {
                count++;
            }
        }

        // Notifies only when the count changes. With a target of 3 and two already built, a third
        // one finishing sets the count to 3, marks the objective complete and raises progress
        // once.
        if (CurrentQuantity != count)
        {
            CurrentQuantity = count;

            if (CurrentQuantity >= targetQuantity)
            {
                IsCompleted = true;
                OnProgressChanged();
            }

            if (!IsCompleted)
            {
                OnProgressChanged();
            }
        }
    }

    public override string FormatProgress()
    {
        return string.Format(PROGRESS_FORMAT, CurrentQuantity, targetQuantity);
    }
}
