/*
 * Totals energy and capacity over the EnergySource nodes on the game map and announces the totals.
 * While enabled, it follows nodes being added to or removed from the map and hooks the
 * onEnergyChanged of each energy source. On a change it recomputes both sums from scratch and
 * raises onCounterUpdated.
 */
using System;
using UnityEngine;

public class EnergyCounter : MonoBehaviour
{
    /// <summary>
    /// Arguments arrive as (capacity, energy), in that order.
    /// </summary>
    public event Action<float, float> onCounterUpdated;

    public float Capacity { get; private set; }
    public float Energy { get; private set; }

    private void OnEnable()
    {
        Game.Instance.map.onNodeBehaviourAdded += SubscribeOnEnergyNode;
        Game.Instance.map.onNodeBehaviourRemoved += UnsubscribeEnergyNode;
        for (int i = 0; i < Game.Instance.map.NodeStructures.Count; i++)
            SubscribeOnEnergyNode(Game.Instance.map.NodeStructures[i]);
        // Publishes once right away, so listeners get totals before any source reports a change.
        UpdateCounter();
    }

    private void OnDisable()
    {
        // Skipped when Game.Instance is null, because both the map events and the node list are
        // reached through it.
        if (Game.Instance != null)
        {
            Game.Instance.map.onNodeBehaviourAdded -= SubscribeOnEnergyNode;
            Game.Instance.map.onNodeBehaviourRemoved -= UnsubscribeEnergyNode;
            for (int i = 0; i < Game.Instance.map.NodeStructures.Count; i++)
                UnsubscribeEnergyNode(Game.Instance.map.NodeStructures[i]);
        }
    }

    private void SubscribeOnEnergyNode(NodeBehaviour node)
    {
        var energyNode = node as EnergySource;
        if (energyNode != null)
        {
            // Each enable adds a handler per node; it is removed when the node leaves the map or
            // this counter is disabled.
            energyNode.onEnergyChanged += UpdateCounter;
        }
    }

    private void UnsubscribeEnergyNode(NodeBehaviour node)
    {
        var energyNode = node as EnergySource;
        if (energyNode != null)
        {
            energyNode.onEnergyChanged -= UpdateCounter;
        }
    }

    void UpdateCounter()
    {
        // Both totals are rebuilt from zero on every call rather than adjusted, so the result
        // depends only on the sources in NodeStructures at that moment.
        Capacity = 0;
        Energy = 0;
        for (int i = 0; i < Game.Instance.map.NodeStructures.Count; i++)
        {
            var energyNode = Game.Instance.map.NodeStructures[i] as EnergySource;
            if (energyNode != null)
            {
                Energy += energyNode.Energy;
                Capacity += energyNode.Capacity;
            }
        }
        onCounterUpdated?.Invoke(Capacity, Energy);
    }
}
