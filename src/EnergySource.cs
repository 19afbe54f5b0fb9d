/*
 * Holds a clamped energy amount for relay nodes that produce or store energy. Every write raises
 * onEnergyChanged, and a write that is not lower raises onAvailableEnergyIncreased while the node
 * is built. Subclasses decide which nodes may receive energy.
 */
using UnityEngine;

public abstract class EnergySource : EnergyRelay
{
    [SerializeField] float m_capacity;
    float m_energy;

    public float Energy
    {
        get { return m_energy; }
        set
        {
            // The test uses the requested value, not the clamped one: with Capacity 10 and Energy
            // 10, setting 12 stores 10 and still raises the increase event.
            float previousEnergy = m_energy;
            m_energy = Mathf.Clamp(value, 0, Capacity);
            if (value >= previousEnergy)
            {
                if (IsBuilded())
                {
                    onAvailableEnergyIncreased?.Invoke();
                }
            }
            onEnergyChanged?.Invoke();
        }
    }

    public float Capacity
    {
        get { return m_capacity; }
        protected set
        {
            m_capacity = value;
        }
    }

    public override void DestroyImmediate()
    {
        Energy = 0;
        base.DestroyImmediate();
    }

    protected override void UpdateTempLinks()
    {
        base.UpdateTempLinks();
        ConnectWithAllNodes(false, SpaceObjectCategoty.NONE);
    }

    public abstract bool CanTransmitEnergyTo(NodeBehaviour node);

    public event System.Action onEnergyChanged;
    public event System.Action onAvailableEnergyIncreased;
}
