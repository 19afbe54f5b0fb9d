/*
 * Energy source that can feed any node. Once built, it adds a fixed amount after every cooldown
 * period for as long as the object runs.
 */
using System.Collections;

public class EnergyStation : EnergySource
{
    
    public float energyProducingCooldown;
    public float energyPerProductionCycle;
    WaitForGameSeconds delay = new WaitForGameSeconds();
    

    public override bool CanTransmitEnergyTo(NodeBehaviour node) => true;

    protected override void Start()
    {
        base.Start();
        StartCoroutine(ProduceEnergy());
    }
    
    IEnumerator ProduceEnergy()
    {
        while (true)
        {
            if (IsBuilded())
            {
                Energy += energyPerProductionCycle;
            }
            // The cooldown is divided by the local time scale, so a cooldown of 4 at scale 2 gives
            // a wait of 2.
            delay.Update(energyProducingCooldown / localTimeScale);
            yield return delay;
        }
    }

    protected override void OnFinishUpgradingProcess()
    {
        base.OnFinishUpgradingProcess();
        EnergyStation prefab = CurrentLevelData.objectPrefab as EnergyStation;
        // Only capacity and output come from the level prefab; the cooldown keeps its current
        // value.
        Capacity = prefab.Capacity;
        energyPerProductionCycle = prefab.energyPerProductionCycle;
    }

    protected override void OnFinishBuildingProcess()
    {
        base.OnFinishBuildingProcess();
    }
}
