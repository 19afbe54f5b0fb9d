/*
 * Keeps registries of what sits on the mission map (nodes, allies, enemies and resources) and
 * raises add and remove events so other code can follow changes. A node is counted both as a
 * structure and as an ally. The map also runs energy distribution. When a node's balance goes
 * negative, GameMap tries to cover the deficit from the nearest reachable energy source found by
 * GraphPathFinder. Nodes that cannot be served wait in EnergyQueue. When a source's available
 * energy rises, Update walks that queue one node per frame. Load places a mission's content, and
 * Clear destroys everything and resets the queue state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameMap : MonoBehaviour
{
    /// <summary>
    /// Every add and remove event fires after the matching list has been updated, so handlers see
    /// the new state.
    /// </summary>
    public event Action<NodeBehaviour> onNodeBehaviourAdded;

    public event Action<NodeBehaviour> onNodeBehaviourRemoved;

    public event Action<SpaceObjectBehaviour> onEnemyAdded;

    public event Action<SpaceObjectBehaviour> onEnemyRemoved;

    public event Action<SpaceObjectBehaviour> onAllyAdded;

    public event Action<SpaceObjectBehaviour> onAllyRemoved;

    public event Action<ResourceObject> onResourceObjectAdded;

    public event Action<ResourceObject> onResourceObjectRemoved;

    public List<NodeBehaviour> NodeStructures { get; private set; } = new List<NodeBehaviour>();

    public List<SpaceObjectBehaviour> AlliesObjects { get; private set; } = new List<SpaceObjectBehaviour>();

    public List<ResourceObject> Resources { get; private set; } = new List<ResourceObject>();

    public List<SpaceObjectBehaviour> EnemiesObjects { get; private set; } = new List<SpaceObjectBehaviour>();

    /// <summary>
    /// Nodes with an uncovered deficit. A node is queued at most once, because UpdateEnergyCycle
    /// checks Contains before AddLast.
    /// </summary>
    public CustomLinkedList<NodeBehaviour> EnergyQueue { get; private set; } = new CustomLinkedList<NodeBehaviour>();

    /// <summary>
    /// Cursor for the queue walk in Update. Together with queueUpdating it lets one walk span
    /// several frames.
    /// </summary>
    private LinkedListNode<NodeBehaviour> nextNodeInEnergyQueue = null;
    private bool queueUpdating = false;

    /// <summary>
    /// Places each ResourceObject found under the map first, then calls BuildImmediate(1) on each
    /// NodeBehaviour found there.
    /// </summary>
    public void Load(MissionMap map)
    {
        ResourceObject[] resourceObjects = map.GetComponentsInChildren<ResourceObject>();
        for (int i = 0; i < resourceObjects.Length; ++i)
        {
            resourceObjects[i].PlaceOnMap();
        }
        NodeBehaviour[] nodes = map.GetComponentsInChildren<NodeBehaviour>();
        for (int i = 0; i < nodes.Length; ++i)
        {
            nodes[i].BuildImmediate(1);
        }
    }

    public void Clear()
    {
        // Walks each list from the end, so if destroying an object removes it from the list, the
        // remaining indices still point at unvisited items.
        for (int i = NodeStructures.Count - 1; i >= 0; --i)
        {
            NodeStructures[i].DestroyImmediate();
        }
        for (int i = AlliesObjects.Count - 1; i >= 0; --i)
        {
            AlliesObjects[i].DestroyImmediate();
        }
        for (int i = EnemiesObjects.Count - 1; i >= 0; --i)
        {
            EnemiesObjects[i].DestroyImmediate();
        }
        for (int i = Resources.Count - 1; i >= 0; --i)
        {
            Resources[i].DestroyImmediate();
        }

        // The lists are emptied anyway, in case a destroyed object did not remove itself.
        NodeStructures.Clear();
        AlliesObjects.Clear();
        EnemiesObjects.Clear();
        Resources.Clear();
        EnergyQueue.Clear();
        queueUpdating = false;
        nextNodeInEnergyQueue = null;

        // Any BaseBehaviour still under this transform goes back to the pool instead of being
        // destroyed.
        BaseBehaviour[] bases = GetComponentsInChildren<BaseBehaviour>();
        for (int i = 0; i < bases.Length; ++i)
        {
            PoolManager.PushToPool(bases[i]);
        }
    }

    #region Nodes

    /// <summary>
    /// Parents the node under the map and subscribes to its balance changes. Energy sources also
    /// start a queue walk whenever their available energy grows.
    /// </summary>
    public void Add(NodeBehaviour node)
    {
        NodeStructures.Add(node);
        AlliesObjects.Add(node);

        node.transform.SetParent(transform);

        node.onEnergyBalanceChanged += UpdateEnergyCycle;
        if (node is EnergySource)
        {
            (node as EnergySource).onAvailableEnergyIncreased += UpdateEnergyQueue;
        }

        if (onNodeBehaviourAdded != null)
            onNodeBehaviourAdded(node);
        if (onAllyAdded != null)
            onAllyAdded(node);
    }

    public void Remove(NodeBehaviour node)
    {
        NodeStructures.Remove(node);
        AlliesObjects.Remove(node);

        if (EnergyQueue.Contains(node)) EnergyQueue.Remove(node);

        node.onEnergyBalanceChanged -= UpdateEnergyCycle;
        // All cached paths are dropped when an EnergyRelay leaves, so no later lookup can return a
        // stored path that runs through it.
        if (node is EnergyRelay)
        {
            GraphPathFinder.CleanCache();

            if (node is EnergySource)            
            {
                (node as EnergySource).onAvailableEnergyIncreased -= UpdateEnergyQueue;
            }
        }

        if (onNodeBehaviourRemoved != null)
            onNodeBehaviourRemoved(node);
        if (onAllyRemoved != null)
            onAllyRemoved(node);
    }


    /// <summary>
    /// A balance of zero or more means there is no deficit, so the node leaves the queue. A deficit
    /// is first offered to a source at once, and the node is queued only if no source can cover it.
    /// </summary>
    private void UpdateEnergyCycle(NodeBehaviour node)
    {
        if (node.EnergyBalance >= 0)
        {
            if (EnergyQueue.Contains(node))
                EnergyQueue.Remove(node);

            return;
        }

        if (TryTransmitEnergy(node))
            return;

        if (EnergyQueue.Contains(node))
            return;

        EnergyQueue.AddLast(node);
    }

    /// <summary>
    /// The deficit is paid in one step. For example, a balance of -5 against a source with Energy
    /// 12 leaves the source at 7 and the node at 0. The node is unlinked from the queue because
    /// Update calls this method for queued nodes.
    /// </summary>
    private bool TryTransmitEnergy(NodeBehaviour node)
    {
        EnergySource energySource;
        List<NodeBehaviour> path = GraphPathFinder.FindPathForNearestEnergyNodeWithEnergy(node, NodeStructures, node.EnergyBalance, out energySource);
        if (energySource != null)
        {
            EnergyQueue.Remove(node);

            TracePath(path);

            energySource.Energy += node.EnergyBalance;
            node.EnergyBalance = 0;

            return true;
        }

        return false;
    }

    /// <summary>
    /// The path runs source first. For each consecutive pair, the first link of the earlier node
    /// that connects to the later node is traced. Pairs with no such link are skipped.
    /// </summary>
    private void TracePath(List<NodeBehaviour> path)
    {
        if (path == null) return;

        for (int i = 0; i < path.Count - 1; ++i)
        {
            foreach (NodeLinker link in path[i].Links)
            {
                if (link.ConnectedWith(path[i + 1]))
                {
                    link.Trace();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Starts a walk from the head only if none is running. A walk already in progress keeps its
    /// cursor, so several increases do not restart it.
    /// </summary>
    private void UpdateEnergyQueue()
    {
        if (EnergyQueue.Count > 0 && !queueUpdating)
        {
            queueUpdating = true;
            nextNodeInEnergyQueue = EnergyQueue.First;
        }
    }

    /// <summary>
    /// Serves one queued node per frame. Nodes still unserved when the cursor reaches the end stay
    /// queued until the next increase starts a new walk.
    /// </summary>
    private void Update()
    {
        if (queueUpdating && nextNodeInEnergyQueue != null)
        {
            var current = nextNodeInEnergyQueue;
            // Next is read before TryTransmitEnergy, which unlinks the current node from the queue
            // when it serves it.
            nextNodeInEnergyQueue = current.Next;
            TryTransmitEnergy(current.Value);
            if (nextNodeInEnergyQueue == null)
                queueUpdating = false;
        }
    }
    #endregion

    #region Resources

    public void Add(ResourceObject res)
    {
        Resources.Add(res);
        res.transform.SetParent(transform);

        if (onResourceObjectAdded != null)
            onResourceObjectAdded(res);
    }
    
    /// <summary>
    /// Unlike node removal, the resource keeps its parent.
    /// </summary>
    public void Remove(ResourceObject res)
    {
        Resources.Remove(res);
        if (onResourceObjectRemoved != null)
            onResourceObjectRemoved(res);
    }
    #endregion

    #region Enemies
    /// <summary>
    /// Missiles go into EnemiesObjects without raising onEnemyAdded, unlike AddSpaceObject.
    /// </summary>
    public void Add(MissleSpaceObject missle)
    {
        EnemiesObjects.Add(missle);
    }

    public void Remove(MissleSpaceObject missle)
    {
        EnemiesObjects.Remove(missle);
    }
    #endregion

    #region SpaceObjects
    /// <summary>
    /// Objects with allegiance NONE, or any other value, are parented under the map but kept in no
    /// list.
    /// </summary>
    public void AddSpaceObject(SpaceObjectBehaviour spaceObject)
    {

        switch (spaceObject.allegiance)
        {
            case Allegiance.ALLY:
                AlliesObjects.Add(spaceObject);
                if (onAllyAdded != null)
                    onAllyAdded(spaceObject);
                break;

            case Allegiance.ENEMY:
                EnemiesObjects.Add(spaceObject);
                if (onEnemyAdded != null)
                    onEnemyAdded(spaceObject);
                break;

            case Allegiance.NONE:
            default:
                break;
        }
        spaceObject.transform.SetParent(transform);
    }

    /// <summary>
    /// Objects in neither list are ignored, and at most one removed event fires.
    /// </summary>
    public void Remove(SpaceObjectBehaviour spaceObject)
    {
        if (EnemiesObjects.Remove(spaceObject))
        {
            if (onEnemyRemoved != null)
                onEnemyRemoved(spaceObject);
            return; //ignore allies list, it may not hold spaceObject
        }

        if (AlliesObjects.Remove(spaceObject))
        {
            if (onAllyRemoved != null)
                onAllyRemoved(spaceObject);
            return;
        }
    }
    #endregion
}
