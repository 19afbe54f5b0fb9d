/*
 * Runs a timed enemy assault with no objective or trigger subscriptions. Begin restarts
 * MissionRoutine, which chains DeathCircleRoutine passes, awaiting some and running others in
 * parallel, and separately schedules a heavy laser warp. All pressure comes from game time elapsed
 * since Begin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Mission_6 : MissionBase
{
    public SpawnPoint warpSpawn;

    public SpawnPoint top;
    public SpawnPoint topRight;
    public SpawnPoint right;
    public SpawnPoint bottonRight;
    public SpawnPoint bottom;
    public SpawnPoint bottomLeft;
    public SpawnPoint left;
    public SpawnPoint topLeft;

    public EnemyAttackSpaceshipBehaviour laserShip;
    public EnemyAttackSpaceshipBehaviour heavyLaserShip;
    public EnemyAttackSpaceshipBehaviour kamikazeShip;

    private Coroutine missionRoutine;

    public override void Begin()
    {
        base.Begin();

        if (missionRoutine != null)
        {
            StopCoroutine(missionRoutine);
        }

        missionRoutine = StartCoroutine(MissionRoutine());
    }

    private IEnumerator MissionRoutine()
    {

        // Runs alongside the script. At 580 s, or 540 s with the third Difficulty.Float option, it
        // lands inside the final parallel circles, which start near 396 s.
        StartCoroutine(WaitForEnemyWarpRoutine(Difficulty.Float(580, 580, 540)));

        yield return new WaitForGameSeconds(40);
        // The awaited circles set the pace. With spawnDelta 2, each circle is eight waits, or 16
        // s, so this pass ends at 56 s. Each of the 10-circle awaited passes below takes 160 s,
        // ending near 236 s and 396 s.
        yield return StartCoroutine(DeathCircleRoutine(1, 2f, kamikazeShip, 1, 0));

        right.Spawn(Difficulty.Int(1, 1, 2), laserShip);

        yield return new WaitForGameSeconds(20);

        // This call is not awaited, so these laser circles overlap the kamikaze pass started on
        // the next line.
        StartCoroutine(DeathCircleRoutine(1, 2f, laserShip, 2, 0));

        yield return StartCoroutine(DeathCircleRoutine(2, 2f, kamikazeShip, 10, 0));

        StartCoroutine(DeathCircleRoutine(1, 2f, laserShip, 10, 0));

        yield return StartCoroutine(DeathCircleRoutine(1, 2f, kamikazeShip, 10, 0));

        // The final two passes use spawnDelta 3, which is 24 s per circle, so ten circles last
        // about 240 s. MissionRoutine finishes while they are still running.
        StartCoroutine(DeathCircleRoutine( Difficulty.Int(1, 1, 2), 3f, laserShip, 10, 0));
        StartCoroutine(DeathCircleRoutine( Difficulty.Int(2, 2, 3), 3f, kamikazeShip, 10, 0));
    }

    private IEnumerator WaitForEnemyWarpRoutine(float time)
    {
        yield return new WaitForGameSeconds(time);
        warpSpawn.Spawn(Difficulty.Int(3, 3, 5), heavyLaserShip);
    }

    /// <summary>
    /// Uses the same clockwise sweep as Mission_5, but here the top, bottonRight and left spawns
    /// are the ones gated by Difficulty.Bool.
    /// </summary>
    private IEnumerator DeathCircleRoutine(int spawnCount, float spawnDelta, BaseSpaceshipBehaviour shipPrefab, int circles, float circleDelta)
    {
        for (int i = 0; i < circles; i++)
        {
            yield return new WaitForGameSeconds(spawnDelta);
            if (Difficulty.Bool(false, false, true))
            {
                top.Spawn(spawnCount, shipPrefab);
            }

            yield return new WaitForGameSeconds(spawnDelta);
            topRight.Spawn(spawnCount, shipPrefab);

            yield return new WaitForGameSeconds(spawnDelta);
            right.Spawn(spawnCount, shipPrefab);

            yield return new WaitForGameSeconds(spawnDelta);
            if (Difficulty.Bool(false, false, true))
            {
                bottonRight.Spawn(spawnCount, shipPrefab);
            }

            yield return new WaitForGameSeconds(spawnDelta);
            bottom.Spawn(spawnCount, shipPrefab);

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
