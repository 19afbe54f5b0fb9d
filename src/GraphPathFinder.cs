/*
 * Finds, for a node short of energy, the nearest energy source counted in link hops that has
 * enough energy and can transmit to it, and returns the path between them. Distances come from
 * Dijkstra's algorithm with every hop costing 1. The algorithm works in static collections shared
 * by every call, so calls must not overlap. Found paths are cached per start node and reused while
 * the cached source still holds enough energy. GameMap clears the cache when a relay leaves.
 */
using System.Collections.Generic;
using UnityEngine;

public class GraphPathFinder
{
    /// <summary>
    /// Scratch state that CalculateMinDistanceForAllNodes clears and refills. The caller reads
    /// previous after it returns to rebuild the path.
    /// </summary>
    static Dictionary<NodeBehaviour, float> distances = new Dictionary<NodeBehaviour, float>();
    static List<NodeBehaviour> nonMarkedNodes = new List<NodeBehaviour>();
    static Dictionary<NodeBehaviour, NodeBehaviour> previous = new Dictionary<NodeBehaviour, NodeBehaviour>();

    /// <summary>
    /// Each round picks the unmarked node with the smallest distance by a linear scan, so the cost
    /// grows with the square of the node count. Unbuilt neighbours are never relaxed, so paths
    /// cross only built nodes. Unreachable nodes keep float.MaxValue. A built neighbour must also
    /// be in nodes, because its distance is read from the dictionary.
    /// </summary>
    static Dictionary<NodeBehaviour, float> CalculateMinDistanceForAllNodes(NodeBehaviour startNode, List<NodeBehaviour> nodes)
    {
        distances.Clear();
        nonMarkedNodes.Clear();
        previous.Clear();

        for (int i = 0; i < nodes.Count; ++i)
        {
            distances.Add(nodes[i], float.MaxValue);
            nonMarkedNodes.Add(nodes[i]);
        }

        distances[startNode] = 0;

        for (int i = 0; i < nodes.Count; ++i)
        {
            NodeBehaviour closestNode = null;

            for (int j = 0; j < nonMarkedNodes.Count; ++j)
            {
                // On equal distances the node earlier in list order wins.
                if (closestNode == null || distances[nonMarkedNodes[j]] < distances[closestNode])
                {
                    closestNode = nonMarkedNodes[j];
                }
            }

            //we know that closestNode is minDistanceNode

            for (int j = 0; j < closestNode.NeighboursNodes.Count; ++j)
            {
                if (!closestNode.NeighboursNodes[j].IsBuilded())
                    continue;

                float alternativeWayDist = distances[closestNode] + 1f;

                if (alternativeWayDist < distances[closestNode.NeighboursNodes[j]])
                {
                    distances[closestNode.NeighboursNodes[j]] = alternativeWayDist;
                    previous[closestNode.NeighboursNodes[j]] = closestNode;
                }
            }

            nonMarkedNodes.Remove(closestNode);
        }

        return distances;
    }

    public static List<NodeBehaviour> FindPathForNearestEnergyNodeWithEnergy(NodeBehaviour startNode, List<NodeBehaviour> nodes, float requiredEnergy, out EnergySource findedEnergyStructure)
    {
        // The sign of the deficit is ignored: -5 and 5 both require 5 units.
        requiredEnergy = Mathf.Abs(requiredEnergy);

        List<NodeBehaviour> path = GetCachedPath(startNode, requiredEnergy, out findedEnergyStructure);

        //energy source for path was not found in cache, try to find it again
        if (path == null)
        {
            findedEnergyStructure = null;

            float minDist = float.MaxValue;

            Dictionary<NodeBehaviour, float> minDists = CalculateMinDistanceForAllNodes(startNode, nodes);

            foreach (KeyValuePair<NodeBehaviour, float> pair in minDists)
            {
                EnergySource energySource = pair.Key as EnergySource;

                // Strict less-than keeps the first source found at the minimum distance.
                // Unreachable sources stay at MaxValue and can never pass the test, since minDist
                // starts there.
                if (energySource != null && pair.Value < minDist && energySource.Energy - requiredEnergy >= 0 && energySource.CanTransmitEnergyTo(startNode))
                {
                    minDist = pair.Value;
                    findedEnergyStructure = energySource;
                }
            }

            if (findedEnergyStructure != null)
            {
                path = new List<NodeBehaviour>();
                // Walks back from the source to the start node, so the path begins with the
                // source. GetCachedPath relies on element 0 being that source.
                for (NodeBehaviour currNode = findedEnergyStructure; previous.ContainsKey(currNode); currNode = previous[currNode])
                {
                    path.Add(currNode);
                }
                // For S–A–B with B as the source, previous holds B→A and A→S. The loop adds B and
                // A and stops at S, which has no entry, giving [B, A, S].
                path.Add(startNode);

                PutCachedPath(startNode, path);
            }
        }

        return path;
    }

    /// <summary>
    /// Created on first store and keyed by start node. Each entry is a source-first path.
    /// </summary>
    private static Dictionary<NodeBehaviour, List<NodeBehaviour>> cachedPaths;

    /// <summary>
    /// On a hit only the source's remaining energy is checked. If it falls short, the caller gets
    /// null and recomputes.
    /// </summary>
    private static List<NodeBehaviour> GetCachedPath(NodeBehaviour node, float energy, out EnergySource findedEnergyStructure)
    {
        findedEnergyStructure = null;

        if (cachedPaths != null && cachedPaths.ContainsKey(node))
        {
            List<NodeBehaviour> cachedPath = cachedPaths[node];
            if (cachedPath != null)
            {
                findedEnergyStructure = cachedPath[0] as EnergySource;
                if (findedEnergyStructure != null && findedEnergyStructure.Energy - energy >= 0)
                {
                    return cachedPath;
                }
            }
        }

        return null;
    }

    private static void CleanNodeCache(NodeBehaviour node)
    {
        if (cachedPaths != null && cachedPaths.ContainsKey(node))
        {
            cachedPaths.Remove(node);
        }
    }

    public static void CleanCache()
    {
        if (cachedPaths == null) return;

        cachedPaths.Clear();
    }

    private static void PutCachedPath(NodeBehaviour node, List<NodeBehaviour> path)
    {
        if (cachedPaths == null)
        {
            cachedPaths = new Dictionary<NodeBehaviour, List<NodeBehaviour>>();
        }

        if (cachedPaths.ContainsKey(node))
        {
            cachedPaths[node] = path;
        }
        else
        {
            cachedPaths.Add(node, path);
        }
    }
}
