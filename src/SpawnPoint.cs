/*
 * Creates ships from the pool at randomised positions near the point and registers them on the
 * map. Attack ships also get a defence target. Ships can be spawned all at once, spread over time
 * by a coroutine, or aimed at random nodes of one type. Subclasses change placement by overriding
 * GetNewSpawnPosition, or wrap creation by overriding SpawnShip.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    public BaseSpaceshipBehaviour ship;
    public float radius;

    public void Spawn(int count, BaseSpaceshipBehaviour shipPrefab = null, SpaceObjectBehaviour target = null)
    {
        // A null prefab argument falls back to the serialized ship.
        BaseSpaceshipBehaviour spawnShip = shipPrefab == null ? ship : shipPrefab;

		for(int i = 0; i < count; i ++)
		{
			SpawnShip(spawnShip, target);
		}
    }

	public void SpawnForTime(int count, float time, BaseSpaceshipBehaviour shipPrefab = null, SpaceObjectBehaviour target = null)
	{
		StartCoroutine(SpawnForTimeRoutine(count, time, shipPrefab, target));
	}

    public BaseSpaceshipBehaviour Spawn(BaseSpaceshipBehaviour shipPrefab = null, SpaceObjectBehaviour target = null)
    {
        BaseSpaceshipBehaviour spawnShip = shipPrefab == null ? ship : shipPrefab;
        return SpawnShip(spawnShip, target);
    }

    protected virtual BaseSpaceshipBehaviour SpawnShip(BaseSpaceshipBehaviour shipPrefab, SpaceObjectBehaviour target = null)
    {
        BaseSpaceshipBehaviour genShip = PoolManager.GetFromPool<BaseSpaceshipBehaviour>(shipPrefab, Game.Instance.map);
        genShip.transform.position = GetNewSpawnPosition();
        genShip.transform.rotation = transform.rotation;
        Game.Instance.map.AddSpaceObject(genShip);

		if(target != null)
		{
            AttackSpaceshipBehaviour attackGenShip = genShip as AttackSpaceshipBehaviour;
            // Targets are silently ignored for ships that are not AttackSpaceshipBehaviour.
            if(attackGenShip != null)
                attackGenShip.defenseTarget = target;			
		}

        return genShip;
    }

    protected virtual Vector2 GetNewSpawnPosition()
    {
        // Each axis gets an offset from 0 to radius, so ships land in a square up and to the right
        // of the point, not in a circle.
        return transform.position + new Vector3(UnityEngine.Random.Range(0, radius), UnityEngine.Random.Range(0, radius), 0);
    }

    /// <summary>
    /// Method that spawns ship near particular NodeStructure with attacking status
    /// </summary>
    /// <typeparam name="T">NodeStructure</typeparam>
    /// <param name="count">Spawn count</param>
    /// <param name="shipPrefab">Ship</param>
    public void SpawnAndAttackSpecificNodes<T>(int count, BaseSpaceshipBehaviour shipPrefab = null) where T:NodeBehaviour
    {
        List<T> nodes = new List<T>();
        for (int i = 0; i < Game.Instance.map.NodeStructures.Count; i++)
        {
            T tmpNode = Game.Instance.map.NodeStructures[i] as T;
            if (tmpNode != null)
                nodes.Add(tmpNode);
        }

        BaseSpaceshipBehaviour spawnShip = shipPrefab == null ? ship : shipPrefab;
        for (int i = 0; i < count; i++)
        {
            // Each ship picks its own random node; if there is no node of type T, the ship spawns
            // without a target.
            SpaceObjectBehaviour attackObject = nodes.Count > 0 ? nodes[UnityEngine.Random.Range(0, nodes.Count)] : null;
            SpawnShip(spawnShip, attackObject);
        }
    }

    System.Collections.IEnumerator SpawnForTimeRoutine(int count, float time, BaseSpaceshipBehaviour shipPrefab = null, SpaceObjectBehaviour target = null)
    {
        // The first ship appears at once and each next one after time divided by count: count 4
        // and time 8 spawn at 0, 2, 4 and 6. With count 0 the loop never runs.
        float spawnDeltaTime = time / count;
        while(count > 0)
        {
            Spawn(shipPrefab, target);
            count -= 1;
            yield return new WaitForGameSeconds(spawnDeltaTime);
        }
    }
}
