/*
 * Runs one scripted enemy wave. After a short pause it announces the wave, shows its map signals
 * and counts down delay, then spawns each group of enemies in order. It counts live spawned ships
 * so it can raise onWaveEnd once spawning is over and all of them are destroyed. It also tracks
 * which ships the minimap has not yet shown, so it can hide the signals once all of them have
 * appeared. Spawn starts the wave, and the minimap subscription is dropped when the wave ends or
 * the object is disabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyWave : MonoBehaviour
{
    public float delay;
    public MapSignal[] signals;
    public EnemySpawnData[] enemiesData;

    private bool isSpawning;
    private int aliveEnemiesCount;
    private int enemiesShown;
    /// <summary>
    /// Ships that were spawned but not yet reported as shown by the minimap.
    /// </summary>
    private List<BaseBehaviour> spawnedButNotVisible;

    public event Action onWaveEnd;

    private void Init()
    {
        UIController.Instance.gameUIScreen.miniMap.onMovingObjectShown += Check;
    }

    private void Dispose()
    {
        if (UIController.Instance != null)
        {
            UIController.Instance.gameUIScreen.miniMap.onMovingObjectShown -= Check;
        }
    }

    public void Spawn()
    {
        Init();
        // Stopping running coroutines first means a repeated Spawn restarts the wave, and
        // SpawnRoutine resets the counters.
        StopAllCoroutines();
        StartCoroutine(SpawnRoutine());
    }

    private IEnumerator SpawnRoutine()
    {
        isSpawning = true;
        aliveEnemiesCount = 0;
        spawnedButNotVisible = new List<BaseBehaviour>();
        yield return new WaitForGameSeconds(1);
        Game.Instance.events.onWaveStart.Publish();
        ShowWaveSignals();
        yield return StartCoroutine(WaveTimer(delay));
        // Each group waits its own delay, then spawns count ships one after another, spaced by
        // spawnDelta when that is positive.
        for (int i = 0; i < enemiesData.Length; i++)
        {
            var data = enemiesData[i];
            yield return new WaitForGameSeconds(data.delay);
            for (int j = 0; j < data.count; j++)
            {
                var newEnemyShip = data.spawnPoint.Spawn(data.enemyShip, data.target);
                newEnemyShip.onDestroy += OnEnemyDestroyed;
                // A ship is counted as soon as it spawns, so aliveEnemiesCount covers every ship
                // spawned so far.
                aliveEnemiesCount++;
                spawnedButNotVisible.Add(newEnemyShip);
                if (data.spawnDelta > 0)
                    yield return new WaitForGameSeconds(data.spawnDelta);
            }
        }
        isSpawning = false;
        // Every ship may already be destroyed while the last ones were still to come.
        EndWaveIfNoEnemyLeft();
    }

    private IEnumerator WaveTimer(float timer)
    {
        // Publishes once per second while counting down: with timer 3 it publishes 3, 2, 1 and 0,
        // then a final -1 after the loop.
        while (timer >= 0)
        {
            Game.Instance.events.onWaveTimer.Publish(timer);
            timer--;
            yield return new WaitForGameSeconds(1);
        }
        Game.Instance.events.onWaveTimer.Publish(timer);
    }

	private void ShowWaveSignals() {
        for (int i = 0; i < signals.Length; i++) {
            Game.Instance.events.addMapSignal.Publish(signals[i]);
        }
    }

	private void HideWaveSignals() {
        for (int i = 0; i < signals.Length; i++) {
            Game.Instance.events.removeMapSignal.Publish(signals[i]);
        }
    }

	private void Check(BaseBehaviour obj)
    {
        if(spawnedButNotVisible != null && spawnedButNotVisible.Contains(obj))
        {
            spawnedButNotVisible.Remove(obj);
            // The signals stay up while spawning continues, because ships still to come are not on
            // the list yet.
            if(!isSpawning && spawnedButNotVisible.Count == 0)
            {
                HideWaveSignals();
            }
        }
    }

    private void OnEnemyDestroyed(SpaceObjectBehaviour enemy)
    {
        aliveEnemiesCount--;
        enemy.onDestroy -= OnEnemyDestroyed;

        EndWaveIfNoEnemyLeft();
    }

    private void EndWaveIfNoEnemyLeft()
    {
        // isSpawning keeps the wave from ending when every ship spawned so far is destroyed but
        // groups are still to come.
        if (!isSpawning && aliveEnemiesCount <= 0)
        {
            onWaveEnd?.Invoke();
            HideWaveSignals();
            Dispose();
        }
    }

    /// <summary>
    /// Disabling the object drops the minimap subscription, even in the middle of a wave.
    /// </summary>
    private void OnDisable()
    {
        Dispose();
    }
}
