/*
 * Mining node that links to one nearby energy structure and to resource points within
 * RESOURCE_CONNECTION_DISTANCE, keeping at most one link per resource object. Finishing the build
 * sets EnergyBalance to -1 and starts MineRoutine. Whenever the balance is non-negative and no
 * process is busy, the routine spends energyPerCycle, moves a rounded mineralsPerCycle from a
 * linked non-empty resource into the game's resources, and then waits one cooldown. IsMining
 * tracks this loop and raises start and stop events when it changes. Destruction tears down all
 * resource links.
 */
using System.Collections.Generic;
using UnityEngine;

public class Miner : NodeBehaviour
{
    public const float RESOURCE_CONNECTION_DISTANCE = 2f;
    List<ResourceLinker> m_resourceLinks;

	public List<ResourceLinker> ResourceLinks
	{
		get
		{
			// The list is created on first access, so callers never get null.
			if(m_resourceLinks == null)
				m_resourceLinks = new List<ResourceLinker>();
			return m_resourceLinks;
		}
		private set{m_resourceLinks = value;}
	}

	bool m_isMining;
	public System.Action onStartMining;
	public System.Action onStopMining;

	public bool IsMining
	{
		get{ return m_isMining;}
		private set
		{
			// Events fire only on real changes, so assigning the same value again raises nothing.
			if(value != m_isMining)
			{
				m_isMining = value;
				if(m_isMining)
					onStartMining?.Invoke();
				else
                    onStopMining?.Invoke();
			}
		}
	}
    
    public float energyPerCycle = 1;
    public float mineralsProductionCooldown;
    public float mineralsPerCycle;
    WaitForGameSeconds delay = new WaitForGameSeconds();

    protected override void Awake()
    {
		base.Awake();
        // Set after base.Awake so it replaces any value the base assigns; a miner keeps one
        // neighbour.
        maxNeighboursCount = 1;
    }

    protected override void UpdateTempLinks()
    {
        base.UpdateTempLinks();
        ConnectWithNearestNode(false, SpaceObjectCategoty.STRUCTURE_ENERGY);
        ConnectWithNearestResourcePoints();
    }

	public override void OnWorldDragFinish ()
	{
        base.OnWorldDragFinish();
	}

	protected override void OnFinishBuildingProcess()
	{
        base.OnFinishBuildingProcess();
        // A negative balance keeps MineRoutine idle until something raises EnergyBalance to zero
        // or above.
        EnergyBalance = -1;

		StartCoroutine(MineRoutine());
	}

	System.Collections.IEnumerator MineRoutine()
	{
        ResourceObject lastResource = null;
        ResourceLinker lastLink = null;
        while(true)
		{
            if (EnergyBalance >= 0 && !CurrentProcess.IsBusy)
            {
                // A resource is kept until it runs empty. Only then are the links searched again
                // in list order, and the first non-empty one wins.
                if (lastResource == null || lastResource.IsEmpty())
				{                    
                    for (int i = 0; i < ResourceLinks.Count; i++)
                    {
                        if (ResourceLinks[i].SecondNode.resourceObject.IsEmpty())
                        {
                            lastResource = null;
                            continue;
                        }
                        lastLink = ResourceLinks[i];
                        lastResource = lastLink.SecondNode.resourceObject;
                        break;
                    }
                    if (lastResource == null)
                    {
                        IsMining = false;
                        // With no non-empty resource left, the coroutine ends, and nothing in this
                        // class starts it again.
                        yield break;
                    }
				}

				IsMining = true;
				EnergyBalance -= energyPerCycle;
				// Mathf.RoundToInt rounds halves to even, so a mineralsPerCycle of 2.5 asks for 2.
				// The amount added is whatever TryToGetResource returns.
				int mined = Mathf.RoundToInt(mineralsPerCycle);
				mined = lastResource.TryToGetResource(mined);
				Game.Instance.resources.Add(lastResource.resourceType, mined);
                lastLink.PlayMineAnimation();
				delay.Update(mineralsProductionCooldown / localTimeScale);
				yield return delay;
			}
			else
			{
				IsMining = false;
				yield return null;
			}
		}
	}

    protected override void OnStartBuildingProcess()
    {
        base.OnStartBuildingProcess();
        ConnectWithNearestNode(true, SpaceObjectCategoty.STRUCTURE_ENERGY);        
        ConnectWithNearestResourcePoints();
        for (int i = 0; i < ResourceLinks.Count; i++)
        {
            // Links stay drawn as inactive during construction.
            ResourceLinks[i].SetStyle(LineStyle.INACTIVE);
        }
    }

    protected void ConnectWithNearestResourcePoints()
    {
        foreach (ResourceObject res in Game.Instance.map.Resources)
        {
            bool stopMining = false;
            for (int i = 0; i < res.ResourcePoints.Length; i++)
            {
                float distance = Vector3.Distance(transform.position, res.ResourcePoints[i].LinkPosition);
                // For each resource object, only the first point in array order that is within
                // range gets a link. After that, stopMining sends every later point of that object
                // to disconnection, even if it is in range.
                if (!stopMining && distance < RESOURCE_CONNECTION_DISTANCE)
                {
                    ResourceLinker link = GetLinkToNode(res.ResourcePoints[i]);
                    if (link == null)
                    {
                        link = PoolManager.GetFromPool(MonoSingletone<PrefabsFactory>.Instance.GetPrefab<ResourceLinker>(), Game.Instance.map);
                        link.Init(this, res.ResourcePoints[i]);
                        ResourceLinks.Add(link);
                    }
                    else
                        link.UpdatePositions();

                    // The link is drawn inactive while the miner overlaps something, and active
                    // otherwise.
                    link.SetStyle(IsCollided ? LineStyle.INACTIVE : LineStyle.ACTIVE);
                    stopMining = true;
                }
                else
                {
                    DisconnectWithLinkedResourcePoint(res.ResourcePoints[i]);
                }
            }
        }
    }

    ResourceLinker GetLinkToNode(ResourcePoint node)
    {
        for (int i = 0; i < ResourceLinks.Count; i++)
        {
            if (ResourceLinks[i].ConnectedWith(node))
            {
                return ResourceLinks[i];
            }
        }
        return null;
    }

    void DisconnectWithLinkedResourcePoint(ResourcePoint node)
    {
        for(int i = 0; i < ResourceLinks.Count; i++)
        {
            ResourceLinker link = ResourceLinks[i];
            if(link.ConnectedWith(node))
            {                
                // The link is removed from the list before Destroy runs, and only the first match
                // is removed.
                ResourceLinks.RemoveAt(i);
                link.Destroy();
                break;
            }
        }
    }

	public override void DestroyImmediate ()
	{
		// Raises onStopMining if the miner was mining.
		IsMining = false;
        for (int i = 0; i < ResourceLinks.Count; i++)
        {
            ResourceLinks[i].Destroy();
        }
        // The pooled miner starts its next use with no links.
        ResourceLinks.Clear();
		base.DestroyImmediate ();
    }

    protected override void OnFinishUpgradingProcess()
    {
        base.OnFinishUpgradingProcess();
        Miner prefab = CurrentLevelData.objectPrefab as Miner;
        // Only the per-cycle output follows the new level.
        mineralsPerCycle = prefab.mineralsPerCycle;
    }
}
