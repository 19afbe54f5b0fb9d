/*
 * Runs a mission driven by two sources: a fixed timed script and progress events from the resource
 * objective. Init looks up the resource and build objectives and subscribes to progress changes,
 * and Dispose unsubscribes, so the two calls must pair up. Begin plays the start dialog and
 * restarts the timed routine. Each progress event can advance the wave counter by one step and
 * launch a DeathCircleRoutine, which spawns ships around eight spawn points in turn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Mission_5 : MissionBase
{
    public DialogData startDialog;

    public SpawnPoint warpSpawn;

    public SpawnPoint top;
    public SpawnPoint topRight;
    public SpawnPoint right;
    public SpawnPoint bottonRight;
    public SpawnPoint bottom;
    public SpawnPoint bottomLeft;
    public SpawnPoint left;
    public SpawnPoint topLeft;

    public BaseSpaceshipBehaviour laserShipPrefab;
    public BaseSpaceshipBehaviour heavyLaserShipPrafab;
    public BaseSpaceshipBehaviour kamikazeShipPrefab;

    private Coroutine missionRoutine;
    private ResourceObjective resObjective;
    private BuildObjective buildObjective;

    /// <summary>
    /// Counts the resource waves already launched. Each branch of OnResourceProgressChanged fires
    /// only while wave equals its value and then increments it, so the waves run in order from 0 to
    /// 5 and each fires at most once.
    /// </summary>
    private int wave;
    public override void Init()
    {
        base.Init();

        resObjective = GetObjective<ResourceObjective>();
        buildObjective = GetObjective<BuildObjective>();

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

        // StopAllCoroutines clears every coroutine on this behaviour before the restart. That
        // includes DeathCircleRoutine runs started by resource waves, not only the timed script.
        if (missionRoutine != null)
        {
            StopAllCoroutines();
        }

        missionRoutine = StartCoroutine(MissionRoutine());
    }

    /// <summary>
    /// The timings count from Begin. A laser group spawns at top at 60 s, and kamikazes spawn on
    /// the left at 140 s, plus two laser ships when Difficulty.Bool yields its third argument. A
    /// last kamikaze group spawns at 320 s.
    /// </summary>
    private IEnumerator MissionRoutine()
    {
        yield return new WaitForGameSeconds(60);

        top.Spawn(Difficulty.Int(1, 1, 2), laserShipPrefab, null);

        yield return new WaitForGameSeconds(80);

        left.Spawn(Difficulty.Int(3, 3, 5), kamikazeShipPrefab, null);
        if (Difficulty.Bool(false, false, true))
        {
            left.Spawn(2, laserShipPrefab, null);
        }

        yield return new WaitForGameSeconds(180);

        left.Spawn(Difficulty.Int(4, 4, 10), kamikazeShipPrefab, null);
    }
    /// <summary>
    /// The highest threshold is tested first, but every branch also needs an exact wave value, so
    /// one call advances at most one wave. Example: one event with resource 1300 while wave is 0
    /// fails the 1200 branch, because wave is not 1, and fires only the 700 branch. Wave becomes 1,
    /// and the 1200 wave needs a later event.
    /// </summary>
    private void OnResourceProgressChanged(int resource)
    {

        // The last wave also needs the build objective at exactly 4 and a true Difficulty.Bool. If
        // either fails, wave stays at 5 and the check repeats on each later progress event.
        if (resource > 2900 && wave == 5)
        {
            if (buildObjective.CurrentQuantity == 4)
            {
                if (Difficulty.Bool(false, false, true))
                {
                    warpSpawn.Spawn(2);
                    wave += 1;
                }
            }
        }
        else if (resource > 2600 && wave == 4)
        {
            StartCoroutine(DeathCircleRoutine(1, Difficulty.Float(10, 10, 5), kamikazeShipPrefab, Difficulty.Int(5, 5, 10), 0));
            wave += 1;
        }
        else if (resource > 2300 && wave == 3)
        {
            StartCoroutine(DeathCircleRoutine(1, Difficulty.Float(6, 6, 3), laserShipPrefab, Difficulty.Int(1, 1, 2), 0));
            wave += 1;
        }
        else if (resource > 1800 && wave == 2)
        {
            StartCoroutine(DeathCircleRoutine(1, Difficulty.Float(10, 10, 5), kamikazeShipPrefab, Difficulty.Int(5, 5, 10), 0));
            wave += 1;
        }
        else if (resource > 1200 && wave == 1)
        {
            StartCoroutine(DeathCircleRoutine(1, Difficulty.Float(6, 6, 3), laserShipPrefab, Difficulty.Int(1, 1, 2), 0));
            wave += 1;
        }
        else if (resource > 700 && wave == 0)
        {
            StartCoroutine(DeathCircleRoutine(1, Difficulty.Float(6, 6, 3), laserShipPrefab, 1, 0));
            wave += 1;
        }
    }

    /// <summary>
    /// Walks the eight spawn points clockwise from top, waiting spawnDelta before each one and
    /// circleDelta after each full pass. Example: spawnDelta 6 with one circle gives eight waits,
    /// so topLeft spawns 48 s after the start. The topRight, bottom and left spawns depend on
    /// Difficulty.Bool, but their waits always run.
    /// </summary>
    private IEnumerator DeathCircleRoutine(int spawnCount, float spawnDelta, BaseSpaceshipBehaviour shipPrefab, int circles, float circleDelta)
    {
        for (int i = 0; i < circles; i++)
        {
            yield return new WaitForGameSeconds(spawnDelta);
            top.Spawn(spawnCount, shipPrefab);

            yield return new WaitForGameSeconds(spawnDelta);
            if (Difficulty.Bool(false, false, true))
            {
                topRight.Spawn(spawnCount, shipPrefab);
            }

            yield return new WaitForGameSeconds(spawnDelta);
            right.Spawn(spawnCount, shipPrefab);

            yield return new WaitForGameSeconds(spawnDelta);
            bottonRight.Spawn(spawnCount, shipPrefab);

            yield return new WaitForGameSeconds(spawnDelta);
            if (Difficulty.Bool(false, false, true))
            {
                bottom.Spawn(spawnCount, shipPrefab);
            }

            yield return new WaitForGameSeconds(spawnDelta);
            bottomLeft.Spawn(spawnCount, shipPrefab);

            yield return new WaitForGameSeconds(spawnDelta);
            if (Difficulty.Bool(false, false, true))
            {
                left.Spawn(spawnCount, shipPrefab);
            }

            yield return new WaitForGameSeconds(spawnDelta);
            topLeft.Spawn(spawnCount, shipPrefab);

            yield return new WaitForGameSeconds(circleDelta);
        }
    }
}
