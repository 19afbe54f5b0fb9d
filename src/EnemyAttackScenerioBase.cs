/*
 * Asset type for attack scenarios: a coroutine that spawns enemies through the given spawn points.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class EnemyAttackScenerioBase : ScriptableObject
{
    public abstract IEnumerator InitScenarioRoutine(List<SpawnPoint> spawns);
}
