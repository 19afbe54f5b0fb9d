/*
 * Achievement completed when a node of the configured object type finishes building. Each matching
 * node added to the map gets an onBuildingFinished handler, and that handler reports completion.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Achievement/NodeBuilded")]
public class NodeBuildedAchievement : AchievementBase
{
    [SerializeField]
    private SpaceObjectType objectType;

    public override void Init()
    {
        base.Init();
        Game.Instance.map.onNodeBehaviourAdded += CheckNode;
    }

    public override void Dispose()
    {
        base.Dispose();
        if (Game.Instance != null)
        {
            Game.Instance.map.onNodeBehaviourAdded -= CheckNode;
        }
    }

    private void CheckNode(SpaceObjectBehaviour obj)
    {
        if (obj.ObjectType == objectType)
        {
            var node = obj as NodeBehaviour;
            if (node != null)
            {
                node.onBuildingFinished += Check;
            }
        }
    }

    private void Check(NodeBehaviour node)
    {
        // Unsubscribes before reporting, so each node reports at most once and keeps no handler
        // afterwards.
        node.onBuildingFinished -= Check;
        Report(1.0f);
    }
}
