/// <summary>
/// Node that calls ConnectWithAllNodes with category NONE when building starts (flag true) and on
/// each temporary-link refresh (flag false).
/// </summary>
public class EnergyRelay : NodeBehaviour
{
    protected override void OnStartBuildingProcess()
    {
        base.OnStartBuildingProcess();
        ConnectWithAllNodes(true, SpaceObjectCategoty.NONE);
    }

    protected override void UpdateTempLinks()
    {
        base.UpdateTempLinks();
        ConnectWithAllNodes(false, SpaceObjectCategoty.NONE);
    }
}
