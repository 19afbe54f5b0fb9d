/*
 * Spawns its configured enemy waves one after another, with each wave's end event triggering the
 * next, and completes after the last wave ends.
 */
using UnityEngine;
using System;

/// <summary>
/// Objective which specify some number of waves which player and his convoy must survive to accomplish mission
/// </summary>
public class SurviveForWavesObjective : ObjectiveBase
{
    [SerializeField]
    private EnemyWave[] waves;
    public event Action onSpawnNext;
    private EnemyWave currentWave;
    public int CurrentWaveIndex { get; private set; }

    public override void Init()
    {
        base.Init();
        // Starts at -1 so the first SpawnNextWave makes it 0; with an empty array, Init completes
        // immediately at 0/0.
        CurrentWaveIndex = -1;
        SpawnNextWave();
    }

    public void SpawnNextWave()
    {
        // Unhooks the finished wave so it cannot trigger another advance.
        if (currentWave != null) currentWave.onWaveEnd -= SpawnNextWave;
        CurrentWaveIndex++;
        // Progress fires before the completion check, so with 3 waves the final call reports 3/3
        // and then completes.
        OnProgressChanged();

        if (CurrentWaveIndex >= waves.Length)
        {
            IsCompleted = true;
            return;
        }
        currentWave = waves[CurrentWaveIndex];
        currentWave.onWaveEnd += SpawnNextWave;
        currentWave.Spawn();

        onSpawnNext?.Invoke();
    }

    public override string FormatProgress()
    {
        return string.Format(PROGRESS_FORMAT, CurrentWaveIndex, waves.Length);
    }
}
