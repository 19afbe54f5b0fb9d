/// <summary>
/// Node feature that upgrades its node. RefreshInfo copies the next level's mineral and energy
/// costs when the node is upgradable, and applying the research upgrades the node immediately.
/// </summary>
public class NodeUpgradeFeature : NodeFeatureBase
{
    public override void ApplyResearch()
    {
        base.ApplyResearch();

        Node.UpgradeImmediate();
    }

    public override void RefreshInfo()
    {
        base.RefreshInfo();

        if (Node.IsUpgradable())
        {
            ObjectLevelData nextLevel = Node.objectData.GetLevelData(Node.ActualNextLevel);
            mineralsCost = nextLevel.mineralsRequired;
            energyCost = nextLevel.energyRequired;
        }
    }

    public override bool CanUse() => base.CanUse() && Node.IsUpgradable();
}
