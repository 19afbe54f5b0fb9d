/*
 * Base for recycle achievements. It subscribes Check to onRecycled for every node added to the map
 * and unsubscribes when the node is removed, so subclasses only override Check to receive each
 * recycle reward.
 */
using UnityEngine;

public class NodeRecycledAchievement : AchievementBase
{
    public override void Init()
    {
        base.Init();
        Game.Instance.map.onNodeBehaviourAdded += SubscribeOnNode;
        Game.Instance.map.onNodeBehaviourRemoved += UnSubscribeOnNode;
    }

    public override void Dispose()
    {
        base.Dispose();
        if (Game.Instance != null)
        {
            Game.Instance.map.onNodeBehaviourAdded -= SubscribeOnNode;
            Game.Instance.map.onNodeBehaviourRemoved -= UnSubscribeOnNode;
        }
    }

    private void SubscribeOnNode(NodeBehaviour node)
    {
        node.onRecycled += Check;
    }

    private void UnSubscribeOnNode(NodeBehaviour node)
    {
        node.onRecycled -= Check;
    }

    /// <summary>
    /// Empty here; subclasses decide what the reward amount counts toward.
    /// </summary>
    protected virtual void Check(int recycleReward)
    {
    }
}
