/*
 * Endless wave scenario asset. After startDelay it runs one wave every waveDelta. Each attack
 * entry that is active in that wave spawns ships at a randomly chosen spawn point, and the count
 * grows exponentially from the entry's first wave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Missions/EnemyAttackScenerioWaves")]
public class EnemyAttackScenerioWaves : EnemyAttackScenerioBase
{
    [SerializeField] public float startDelay;
    [SerializeField] private float waveDelta;
    [SerializeField, Header("2^(X * complexityMultiplier)")] private float complexityMultiplier;
    [SerializeField] private AttackScenerioData[] attackData;

    public override IEnumerator InitScenarioRoutine(List<SpawnPoint> spawns)
    {
        yield return new WaitForGameSeconds(startDelay);
        int i = 0;
        // This loop never exits, so the scenario runs until the coroutine is stopped.
        while (true)
        {
            yield return new WaitForGameSeconds(waveDelta);
            for (int j = 0; j < attackData.Length; j++)
            {
                // Wave indexes start at 0 and both bounds are inclusive; an endsFromWaveIndex of 0
                // means the entry never stops.
                if (i >= attackData[j].startsFromWaveIndex)
                {
                    if (attackData[j].endsFromWaveIndex == 0 || i <= attackData[j].endsFromWaveIndex)
                    {
                        // Example: startsFromWaveIndex 2, complexityMultiplier 0.5 and
                        // baseSpawnCount 3 at wave 4 give 2^(2*0.5) = 2, so 6 ships, clamped to
                        // maxSpawnCount when that is non-zero.
                        var multiplier = Mathf.Pow(2, (i - attackData[j].startsFromWaveIndex) * complexityMultiplier);
                        int spawnCount = Mathf.RoundToInt(multiplier * attackData[j].baseSpawnCount);
                        int maxSpawnCount = attackData[j].maxSpawnCount == 0 ? int.MaxValue : attackData[j].maxSpawnCount;
                        spawnCount = Mathf.Clamp(spawnCount, 0, maxSpawnCount);
                        // spawns must not be empty, because the integer Random.Range picks an
                        // index from 0 to Count-1 to read from it.
                        if(attackData[j].spawnTime > 0)
                        {
                            spawns[Random.Range(0, spawns.Count)].SpawnForTime(spawnCount, attackData[j].spawnTime, attackData[j].ship);
                        }
                        else
                        {
                            spawns[Random.Range(0, spawns.Count)].Spawn(spawnCount, attackData[j].ship);
                        }
                    }
                }
            }
            i++;
        }
    }
}

/// <summary>
/// The spawn rule for one ship type. A zero endsFromWaveIndex or maxSpawnCount means no limit, and
/// a spawnTime above zero selects timed spawning.
/// </summary>
[System.Serializable]
public class AttackScenerioData
{
    public EnemyAttackSpaceshipBehaviour ship;
    public int startsFromWaveIndex;
    public int endsFromWaveIndex;
    public int maxSpawnCount;
    public float spawnTime;
    public int baseSpawnCount = 1;
}
