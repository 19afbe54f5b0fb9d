/*
 * Energy source that, while built and below capacity, periodically moves accumulatePerCycle from
 * the node's EnergyBalance into its own stored energy. It pauses while the balance is negative.
 */
using System.Collections;

public class EnergyStore : EnergySource
{ 
    WaitForGameSeconds delay = new WaitForGameSeconds();
    public float accumulatePerCycle;
    public float cooldown;

    protected override void Start()
    {
        base.Start();
        StartCoroutine(AccumulateEnergyRoutine());
    }

    IEnumerator AccumulateEnergyRoutine()
    {
        while (true)
        {
            if (IsBuilded())
            {
                if (Energy < Capacity && EnergyBalance >= 0)
                {
                    EnergyBalance -= accumulatePerCycle;
                    Energy += accumulatePerCycle;
                }
                else
                {
                    // Assigning Energy to itself still runs the setter, so onEnergyChanged fires.
                    // Because the value is not lower, onAvailableEnergyIncreased also fires when
                    // the store is built.
                    Energy = Energy;
                }
            }
            delay.Update(cooldown / localTimeScale);
            yield return delay;
        }
    }

    public override bool CanTransmitEnergyTo(NodeBehaviour node)
    {
        EnergyStore energyStore = node as EnergyStore;
        if (energyStore != null)
        {
            // Another store receives energy only while its current process is busy; every other
            // node always does.
            return energyStore.CurrentProcess.IsBusy;
        }
        return true;        
    }

    protected override void OnFinishUpgradingProcess()
    {
        base.OnFinishUpgradingProcess();
        EnergyStore prefab = CurrentLevelData.objectPrefab as EnergyStore;
        Capacity = prefab.Capacity;
        accumulatePerCycle = prefab.accumulatePerCycle;
    }
}
