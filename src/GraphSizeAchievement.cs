/*
 * Achievement asset that completes when the map's NodeStructures count reaches size. It is
 * rechecked each time a node behaviour is added to the map.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Achievement/GraphSize")]
public class GraphSizeAchievement : AchievementBase
{
    [SerializeField]
    private int size;

    public override void Init()
    {
        base.Init();
        Game.Instance.map.onNodeBehaviourAdded += Check;
    }

    public override void Dispose()
    {
        base.Dispose();
        if (Game.Instance != null)
        {
            Game.Instance.map.onNodeBehaviourAdded -= Check;
        }
    }

    private void Check(NodeBehaviour node)
    {
        if (Game.Instance.map.NodeStructures.Count >= size)
        {
            // Reports full progress at once; no partial values are sent.
            Report(1.0f);
        }
    }
}
