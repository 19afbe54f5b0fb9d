/*
 * Builds the range markers shown around a node. A weapon gets a torus between its minimum and
 * maximum shot distance; a node not yet placed on the map also gets a link circle of
 * NODES_CONNECTION_DISTANCE and, for a miner, a resource circle. Returns null for a null node and
 * an empty list for a placed non-weapon node.
 */
using System.Collections.Generic;
using UnityEngine;

public static class NodeCirclesFactory
{
    #region Publics
    public static List<BaseBehaviour> Create(NodeBehaviour node)
    {
        List<BaseBehaviour> objectBehaviours = null;

        if (node != null)
        {
            bool isActive = !node.IsPlacedOnMap;
            objectBehaviours = new List<BaseBehaviour>();

            Miner miner   = node as Miner;
            WeaponStructure weapon = node as WeaponStructure;

            // The weapon branch is checked first, so a weapon node that is also a Miner gets no
            // resource circle.
            if (weapon != null)
            {
                Torus2D torus2D = PoolManager.GetFromPool(MonoSingletone<PrefabsFactory>.Instance.GetPrefab<Torus2D>());
                torus2D.Init(weapon.MinShotDistance,weapon.MaxShotDistance, node.transform.position);

                objectBehaviours.Add(torus2D);

                if (isActive)
                    objectBehaviours.Add(Circle.CreateCircle<LinkCircle>(NodeBehaviour.NODES_CONNECTION_DISTANCE, node.transform.position));
            }
            else
            {
                if (isActive)
                {
                    objectBehaviours.Add(Circle.CreateCircle<LinkCircle>(NodeBehaviour.NODES_CONNECTION_DISTANCE, node.transform.position));
                    // Miners also show their resource range.
                    if (miner != null) objectBehaviours.Add(Circle.CreateCircle<ResourceCircle>(Miner.RESOURCE_CONNECTION_DISTANCE, node.transform.position));
                }
            }
        }

        return objectBehaviours;
    }
    #endregion
}
