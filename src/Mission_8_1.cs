/*
 * Runs a resource-gathering mission with a fixed opening and four waves gated by resource
 * progress. Init subscribes to the resource objective and Dispose unsubscribes. Begin plays the
 * dialog and restarts the short timed routine, which sends only one laser group at 30 s.
 * OnResourceProgressChanged uses the wave counter so each threshold fires once and in order, and
 * DeathCircleRoutine sweeps all eight spawn points for the kamikaze wave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mission_8_1 : MissionBase 
{
    public DialogData startDialog;

    [SerializeField] private SpawnPoint top;
    [SerializeField] private SpawnPoint topRight;
    [SerializeField] private SpawnPoint right;
    [SerializeField] private SpawnPoint bottonRight;
    [SerializeField] private SpawnPoint bottom;
    [SerializeField] private SpawnPoint bottomLeft;
    [SerializeField] private SpawnPoint left;
    [SerializeField] private SpawnPoint topLeft;
    [SerializeField] private BaseSpaceshipBehaviour laserShipPrefab;
    [SerializeField] private BaseSpaceshipBehaviour heavyLaserShipPrafab;
    [SerializeField] private BaseSpaceshipBehaviour kamikazeShipPrefab;

    private Coroutine missionRoutine;
    private ResourceObjective resObjective;

    private int wave;

    public override void Init()
    {
        base.Init();

        resObjective = GetObjective<ResourceObjective>();

        if (resObjective != null)
        {
            resObjective.onResourceProgressChanged += OnResourceProgressChanged;
        }
    }

    public override void Dispose()
    {
        base.Dispose();

        if (resObjective != null)
        {
            resObjective.onResourceProgressChanged -= OnResourceProgressChanged;
        }
    }

    public override void Begin()
    {
        base.Begin();

        Game.Instance.dialogs.StartDialog(startDialog);

        if (missionRoutine != null)
        {
            // Clears every coroutine on this behaviour before restarting, including a running
            // kamikaze sweep.
            StopAllCoroutines();
        }

        missionRoutine = StartCoroutine(MissionRoutine());
    }

    private IEnumerator MissionRoutine()
    {
        yield return new WaitForGameSeconds(30);

        bottom.Spawn(Difficulty.Int(1, 1, 2), laserShipPrefab);
    }
    /// <summary>
    /// As in Mission_5, the highest threshold is tested first, but each needs an exact wave value.
    /// The waves therefore go from 0 to 4, one per event, and once wave reaches 4 no branch
    /// matches.
    /// </summary>
    private void OnResourceProgressChanged(int resource)
    {
        if (resource > 4500 && wave == 3)
        {
            left.Spawn(1, heavyLaserShipPrafab);
            right.Spawn(1, heavyLaserShipPrafab);
            // This reads DifficultyValue directly, unlike the other waves, and adds the two bottom
            // corners only on HARD.
            if(Difficulty.DifficultyValue == DifficultyValue.HARD) {
                bottomLeft.Spawn(1, heavyLaserShipPrafab);
                bottonRight.Spawn(1, heavyLaserShipPrafab);
            }
            wave += 1;
        }
        else if (resource > 3000 && wave == 2)
        {
            // The integer from Difficulty.Int is passed as the float spawnDelta. Both options take
            // the same time: 15 circles at 6 s per spawn are 15 × 48 = 720 s, and 30 circles at 3
            // s are 30 × 24 = 720 s. The third option doubles the ship count, not the length.
            StartCoroutine(DeathCircleRoutine(1, Difficulty.Int(6, 6, 3), kamikazeShipPrefab, Difficulty.Int(15, 15, 30), 0));
            wave += 1;
        }
        else if (resource > 1700 && wave == 1)
        {
            bottom.Spawn(Difficulty.Int(6, 6, 10), laserShipPrefab);
            bottom.Spawn(1, heavyLaserShipPrafab);
            wave += 1;
        }
        else if (resource > 1000 && wave == 0)
        {
            // Wave 0 hits all eight spawn points at once, four with fixed pairs and four with
            // Difficulty.Int(1, 1, 2).
            top.Spawn(Difficulty.Int(1, 1, 2), laserShipPrefab);
            topRight.Spawn(2, laserShipPrefab);
            topLeft.Spawn(Difficulty.Int(1, 1, 2), laserShipPrefab);
            bottom.Spawn(2, laserShipPrefab);
            bottonRight.Spawn(Difficulty.Int(1, 1, 2), laserShipPrefab);
            bottomLeft.Spawn(2, laserShipPrefab);
            left.Spawn(Difficulty.Int(1, 1, 2), laserShipPrefab);
            right.Spawn(2, laserShipPrefab);
            wave += 1;
        }
    }

    /// <summary>
    /// No spawn here depends on Difficulty.Bool, unlike in the Mission_5 and Mission_6 sweeps, so
    /// each circle always spawns at all eight points.
    /// </summary>
    private IEnumerator DeathCircleRoutine(int spawnCount, float spawnDelta, BaseSpaceshipBehaviour shipPrefab, int circles, float circleDelta)
    {
        for (int i = 0; i < circles; i++)
        {
            yield return new WaitForGameSeconds(spawnDelta);
            top.Spawn(spawnCount, shipPrefab);

            yield return new WaitForGameSeconds(spawnDelta);
            topRight.Spawn(spawnCount, shipPrefab);

            yield return new WaitForGameSeconds(spawnDelta);
            right.Spawn(spawnCount, shipPrefab);

            yield return new WaitForGameSeconds(spawnDelta);
            bottonRight.Spawn(spawnCount, shipPrefab);

            yield return new WaitForGameSeconds(spawnDelta);
            bottom.Spawn(spawnCount, shipPrefab);

            yield return new WaitForGameSeconds(spawnDelta);
            bottomLeft.Spawn(spawnCount, shipPrefab);

            yield return new WaitForGameSeconds(spawnDelta);
            left.Spawn(spawnCount, shipPrefab);

            yield return new WaitForGameSeconds(spawnDelta);
            topLeft.Spawn(spawnCount, shipPrefab);

            yield return new WaitForGameSeconds(circleDelta);
        }
    }
}
