/// <summary>
/// Applying the research takes a pooled repair drone and binds it to this node. The feature reports
/// itself unusable while it holds a drone.
/// </summary>
public class RepairDroneFeature : NodeFeatureBase
{
    private RepairDrone repairDrone;

    public override void ApplyResearch()
    {
        base.ApplyResearch();

        repairDrone = PoolManager.GetFromPool<RepairDrone>(MonoSingletone<PrefabsFactory>.Instance.GetPrefab<RepairDrone>(), MonoSingletone<Game>.Instance.map);
        repairDrone.Init(Node);
    }

    public override bool CanUse() => base.CanUse() && repairDrone == null;
}
