/*
 * Convoy escort mission: three escorted ships are added to the map and sent along one shared path,
 * then a single coroutine spawns timed enemy waves. The early waves each target a particular
 * convoy ship, while from the heavy laser wave onward every spawn passes no target. Begin shows
 * the opening dialog, stops any wave coroutine already running, and keeps the new one's handle in
 * missionRoutine.
 */
using UnityEngine;
using System.Collections;

public class Mission_12_1 : MissionBase
{
    public DialogData startDialog;

    public SpawnPoint spawnTop;
    public SpawnPoint spawnLeftTop;
    public SpawnPoint spawnLeftCenter;
    public SpawnPoint spawnLeftBottom;
    public SpawnPoint spawnRightTop;
    public SpawnPoint spawnRightCenter;
    public SpawnPoint spawnRightBottom;

    public ShipPath convoyPath;
    public EscortedShip convoyShip_1;
    public EscortedShip convoyShip_2;
    public EscortedShip convoyShip_3;

    public EnemyAttackSpaceshipBehaviour laserShip;
    public EnemyAttackSpaceshipBehaviour kamikazeShip;
    public EnemyAttackSpaceshipBehaviour heavyLaserShip;
    public EnemyAttackSpaceshipBehaviour missileShip;

    /// <summary>
    /// Handle to the running wave schedule, kept so that a repeated Begin can stop the old schedule
    /// before it starts a new one.
    /// </summary>
    Coroutine missionRoutine;

    public override void Begin()
    {
        base.Begin();

        Game.Instance.dialogs.StartDialog(startDialog);

        if (missionRoutine != null)
        {
            StopCoroutine(missionRoutine);
        }

        Game.Instance.map.AddSpaceObject(convoyShip_1);
        Game.Instance.map.AddSpaceObject(convoyShip_2);
        Game.Instance.map.AddSpaceObject(convoyShip_3);

        // All three ships share convoyPath and start moving in the same frame.
        convoyShip_1.InitShip(convoyPath);
        convoyShip_1.StartMoving();

        convoyShip_2.InitShip(convoyPath);
        convoyShip_2.StartMoving();

        convoyShip_3.InitShip(convoyPath);
        convoyShip_3.StartMoving();

        missionRoutine = StartCoroutine(MissionRoutine());
    }

    IEnumerator MissionRoutine()
    {
        yield return new WaitForGameSeconds(40);
        // Waves start 40 game seconds in. The second Spawn call on the same point adds a few
        // lasers with a null target.
        spawnLeftTop.Spawn(Difficulty.Int(6, 6, 10), laserShip, convoyShip_1);
        spawnLeftTop.Spawn(Difficulty.Int(2, 2, 4), laserShip, null);

        yield return new WaitForGameSeconds(10);

        spawnLeftTop.Spawn(Difficulty.Int(1, 1, 2), missileShip, convoyShip_1);
        // This is a fixed count of 2, the only missile group in this wave not scaled by
        // Difficulty.
        spawnRightTop.Spawn(2, missileShip, convoyShip_2);
        spawnLeftTop.Spawn(Difficulty.Int(1, 1, 2), missileShip, convoyShip_3);

        yield return new WaitForGameSeconds(60);
        spawnLeftCenter.Spawn(Difficulty.Int(4, 4, 7), missileShip, convoyShip_1);
        spawnRightCenter.Spawn(Difficulty.Int(4, 4, 7), missileShip, convoyShip_2);

        yield return new WaitForGameSeconds(80);
        spawnLeftBottom.Spawn(Difficulty.Int(4, 4, 7), missileShip, convoyShip_1);
        spawnRightBottom.Spawn(Difficulty.Int(4, 4, 7), missileShip, convoyShip_2);

        yield return new WaitForGameSeconds(60);
        spawnTop.Spawn(Difficulty.Int(12, 12, 20), laserShip, convoyShip_3);

        //heavy laser
        yield return new WaitForGameSeconds(30);
        spawnTop.Spawn(Difficulty.Int(2, 2, 3), heavyLaserShip, null);

        yield return new WaitForGameSeconds(70);
        spawnLeftCenter.Spawn(Difficulty.Int(1, 1, 3), heavyLaserShip, null);
        // Kamikazes arrive through SpawnForTime with a duration argument of 30 rather than through
        // a single Spawn.
        spawnRightCenter.SpawnForTime(Difficulty.Int(30, 30, 50), 30, kamikazeShip, null);

        // The last wave lands 450 game seconds after the routine starts
        // (40+10+60+80+60+30+70+100).
        yield return new WaitForGameSeconds(100);
        spawnRightCenter.Spawn(Difficulty.Int(2, 2, 3), heavyLaserShip, null);
        spawnLeftCenter.Spawn(Difficulty.Int(4, 4, 6), missileShip, null);
    }

}
