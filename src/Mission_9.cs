/*
 * Siege mission with two sources of spawns. One is a timeline coroutine started by Begin. The
 * other is a set of waves driven by the build objective's progress event, subscribed in Init and
 * removed in Dispose. The timeline sends laser and kamikaze waves, some aimed at one node type
 * through SpawnAndAttackSpecificNodes. It then runs repeated three-point rings from
 * DeathCircleRoutine, spawns mother ships, and ends with a warp spawn.
 */
using System.Collections;
using UnityEngine;

public class Mission_9 : MissionBase
{
    public WarpSpawnPoint warp;
    public SpawnPoint topRight;
    public SpawnPoint right;
    public SpawnPoint bottomRight;

    public EnemyAttackSpaceshipBehaviour laserShip;
    public EnemyAttackSpaceshipBehaviour heavyLaserShip;
    public EnemyAttackSpaceshipBehaviour motherShip;
    public EnemyAttackSpaceshipBehaviour kamikazeShip;
    public EnemyAttackSpaceshipBehaviour missleShip;

    private Coroutine missionRoutine;

    BuildObjective buildObjective;

    /// <summary>
    /// Counts the build waves already fired, from 0 to 3; Init resets it so a new run can fire them
    /// again.
    /// </summary>
    private int energyNodesWave = 0;

    public override void Init()
    {
        base.Init();
        energyNodesWave = 0;
        // Looked up after base.Init has initialised every objective and subscribed to its events.
        buildObjective = GetObjective<BuildObjective>();

        buildObjective.onProgressChanged += CheckBuildObjective;
    }

    public override void Dispose()
    {
        base.Dispose();
        buildObjective.onProgressChanged -= CheckBuildObjective;
    }

    public override void Begin()
    {
        base.Begin();

        if (missionRoutine != null)
        {
            StopCoroutine(missionRoutine);
        }

        missionRoutine = StartCoroutine(MissionRoutine());
    }

    /// <summary>
    /// Waves fire when the built count is exactly 4, 6 and 8, and each needs the previous wave to
    /// have fired, so each fires at most once and in order. A count that skips a threshold value
    /// leaves that wave and all later ones unfired.
    /// </summary>
    private void CheckBuildObjective(ObjectiveBase objective)
    {
        if (buildObjective.CurrentQuantity == 4 && energyNodesWave == 0)
        {
            topRight.Spawn(Difficulty.Int(12, 12, 20), kamikazeShip, null);
            bottomRight.SpawnAndAttackSpecificNodes<EnergyStation>(Difficulty.Int(6, 6, 10), kamikazeShip); 
            right.SpawnAndAttackSpecificNodes <Miner>(Difficulty.Int(6, 6, 10), kamikazeShip);

            energyNodesWave++;
        }
        else if (buildObjective.CurrentQuantity == 6 && energyNodesWave == 1)
        {
            topRight.Spawn(Difficulty.Int(12, 12, 20), kamikazeShip, null);
            bottomRight.SpawnAndAttackSpecificNodes<EnergyStation>(Difficulty.Int(12, 12, 20), kamikazeShip);
            right.SpawnAndAttackSpecificNodes<Miner>(Difficulty.Int(10, 10, 15), kamikazeShip);

            energyNodesWave++;
        }
        else if (buildObjective.CurrentQuantity == 8 && energyNodesWave == 2)
        {
            topRight.Spawn(Difficulty.Int(12, 12, 20), kamikazeShip, null);
            bottomRight.SpawnAndAttackSpecificNodes<EnergyStation>(Difficulty.Int(12, 12, 20), kamikazeShip);
            right.SpawnAndAttackSpecificNodes<Miner>(Difficulty.Int(6, 6, 10), kamikazeShip);

            energyNodesWave++;
        }
    }

    private System.Collections.IEnumerator MissionRoutine()
    {
        right.Spawn(Difficulty.Int(2, 2, 4), laserShip, null);
        yield return new WaitForGameSeconds(60);

        right.Spawn(Difficulty.Int(4, 4, 6), laserShip, null);
        yield return new WaitForGameSeconds(100);

        right.SpawnAndAttackSpecificNodes<EnergyRelay>(Difficulty.Int(12, 12, 20), kamikazeShip);
        topRight.Spawn(Difficulty.Int(5, 5, 8), laserShip, null);
        yield return new WaitForGameSeconds(150);

        right.SpawnAndAttackSpecificNodes<EnergyStation>(Difficulty.Int(20, 20, 30), kamikazeShip);

        // Окружение
        yield return StartCoroutine(DeathCircleRoutine(
            Difficulty.Int(30, 30, 50), Difficulty.Int(2, 2, 3), laserShip, 30));

        topRight.Spawn(Difficulty.Int(6, 6, 10), laserShip, null);

        yield return StartCoroutine(DeathCircleRoutine(
        Difficulty.Int(12, 12, 20), 1, laserShip, 15));

        yield return new WaitForGameSeconds(60);

        bottomRight.Spawn(Difficulty.Int(10, 10, 15), laserShip, null);
        // This call is not yielded, so the heavy ring runs alongside the timeline, which moves
        // straight on to its 100-second wait.
        StartCoroutine(DeathCircleRoutine(Difficulty.Int(2, 2, 3), 1, heavyLaserShip, 20));

        yield return new WaitForGameSeconds(100);

        yield return StartCoroutine(DeathCircleRoutine(
            Difficulty.Int(60, 60, 100), Difficulty.Int(3, 3, 4), laserShip, 30));

        bottomRight.Spawn(1, motherShip, null);

        // On HARD a second mother ship spawns top right.
        if (Difficulty.DifficultyValue == DifficultyValue.HARD)
        {
            topRight.Spawn(1, motherShip, null);
        }

        yield return new WaitForGameSeconds(100);

        yield return StartCoroutine(DeathCircleRoutine(
            Difficulty.Int(60, 60, 100), Difficulty.Int(3, 3, 4), laserShip, 20));

        yield return new WaitForGameSeconds(50);

        warp.Spawn(Difficulty.Int(2, 2, 4), heavyLaserShip, null);
    }

    /// <summary>
    /// Each pass spawns countPerSpawn ships at each of three points and subtracts three times that
    /// amount. For example, 30 with 2 per spawn runs five passes of 6 ships, and 20 with 3 runs
    /// three passes of 9, which is 27 ships. A wait of delay follows every pass, including the
    /// last.
    /// </summary>
    private IEnumerator DeathCircleRoutine(int totalCount, int countPerSpawn, BaseSpaceshipBehaviour ship, float delay)
    {
        while (totalCount > 0)
        {
            right.Spawn(countPerSpawn, ship, null);
            topRight.Spawn(countPerSpawn, ship, null);
            bottomRight.Spawn(countPerSpawn, ship, null);

            totalCount -= countPerSpawn * 3;

            yield return new WaitForGameSeconds(delay);
        }
    }
}
