/*
 * Heavy ship that, once its attack AI holds a target within spawnSqrDistance, starts a coroutine
 * that spawns reinforcements from its spawn points over time.
 */
using System.Collections;
using UnityEngine;

public class EnemyMothership : HeavySpaceshipBehaviour
{
    [SerializeField]
    private float spawnSqrDistance;

    [SerializeField]
    private SpawnPoint[] spawnPoints;

    [SerializeField]
    private int spawnCount;

    [SerializeField]
    private int spawnPerCycle;

    [SerializeField]
    private float spawnCycleDelta;

    private int spawnedCount;

    public Coroutine swarmingRoutine;

    protected override void OnEnable()
    {
        base.OnEnable();

        spawnedCount = 0;
        swarmingRoutine = null;
    }

    protected override void AICycle()
    {
        base.AICycle();

        if (CurrentAIState == SpaceshipAIState.ATTACK && attackTarget != null && this.SqrDistance(attackTarget) <= spawnSqrDistance)
        {
            SpawnSwarm();
        }
    }

    private void SpawnSwarm()
    {
        // swarmingRoutine is not reset when the routine ends, so the swarm runs at most once per
        // enable.
        if (swarmingRoutine == null)
        {
            swarmingRoutine = StartCoroutine(SpawnSwarmRoutine());
        }
    }

    private IEnumerator SpawnSwarmRoutine()
    {
        while (spawnedCount < spawnCount)
        {
            // Uses the spawn points in turn, so spawnPoints must not be empty. With 3 points and
            // spawnCount 5, the cycles use points 0, 1, 2, 0, 1. spawnCount counts cycles, and
            // each cycle spawns spawnPerCycle.
            int spawnerIndex = spawnedCount % spawnPoints.Length;
            spawnPoints[spawnerIndex].Spawn(spawnPerCycle);
            spawnedCount++;
            yield return new WaitForGameSeconds(spawnCycleDelta * localTimeScale);
        }
    }
}
