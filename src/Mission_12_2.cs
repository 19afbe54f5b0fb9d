/*
 * Convoy mission in which each of the three escorted ships follows its own path. Begin adds the
 * ships, starts all of them moving at once, shows the opening dialog, and restarts one coroutine.
 * That coroutine's waits space out laser, missile and heavy missile spawns, each aimed at a
 * specific convoy ship.
 */
using UnityEngine;
using System.Collections;

public class Mission_12_2 : MissionBase
{
    public DialogData startDialog;

    public SpawnPoint spawnTop;
    public SpawnPoint spawnLeftTop;
    public SpawnPoint spawnLeftCenter;
    public SpawnPoint spawnLeftBottom;
    public SpawnPoint spawnRightTop;
    public SpawnPoint spawnRightCenter;
    public SpawnPoint spawnRightBottom;

    public ShipPath path_1;
    public ShipPath path_2;
    public ShipPath path_3;

    public EscortedShip convoyShip_1;
    public EscortedShip convoyShip_2;
    public EscortedShip convoyShip_3;

    public EnemyAttackSpaceshipBehaviour laserShip;
    public EnemyAttackSpaceshipBehaviour kamikazeShip;
    public EnemyAttackSpaceshipBehaviour heavyMissileShip;
    public EnemyAttackSpaceshipBehaviour missileShip;

    /// <summary>
    /// Handle to the wave schedule, so that a second Begin stops the old routine before it starts
    /// another.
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

        // Each ship gets a different path, so the targeted waves below reach them at different
        // places.
        convoyShip_1.InitShip(path_1);
        convoyShip_1.StartMoving();

        convoyShip_2.InitShip(path_2);
        convoyShip_2.StartMoving();

        convoyShip_3.InitShip(path_3);
        convoyShip_3.StartMoving();

        missionRoutine = StartCoroutine(MissionRoutine());
    }

    IEnumerator MissionRoutine()
    {
        // Nothing attacks for the first 80 game seconds. The three opening laser groups then
        // arrive 20 seconds apart, one for each ship.
        yield return new WaitForGameSeconds(80);

        spawnLeftBottom.Spawn(Difficulty.Int(2, 2, 4), laserShip, convoyShip_1);

        yield return new WaitForGameSeconds(20);

        spawnLeftBottom.Spawn(Difficulty.Int(2, 2, 4), laserShip, convoyShip_2);

        yield return new WaitForGameSeconds(20);

        spawnRightBottom.Spawn(Difficulty.Int(3, 3, 4), laserShip, convoyShip_3);

        yield return new WaitForGameSeconds(90);

        spawnLeftBottom.Spawn(Difficulty.Int(4, 4, 6), laserShip, convoyShip_1);
        // Ship 2 gets the largest group in this wave, with Difficulty.Int choosing from 6, 6 and
        // 10.
        spawnLeftBottom.Spawn(Difficulty.Int(6, 6, 10), laserShip, convoyShip_2);
        spawnRightBottom.Spawn(Difficulty.Int(4, 4, 6), laserShip, convoyShip_3);

        yield return new WaitForGameSeconds(120f);
        spawnLeftBottom.Spawn(Difficulty.Int(4, 4, 7), laserShip, convoyShip_1);
        spawnLeftBottom.Spawn(Difficulty.Int(4, 4, 7), laserShip, convoyShip_2);
        spawnRightBottom.Spawn(Difficulty.Int(4, 4, 7), laserShip, convoyShip_3);

        // Missile ships join the same wave without a further wait, and ship 3 gets none of them.
        spawnLeftCenter.Spawn(Difficulty.Int(2, 2, 2), missileShip, convoyShip_1);
        spawnRightCenter.Spawn(Difficulty.Int(2, 2, 3), missileShip, convoyShip_2);

        //heavy missile
        yield return new WaitForGameSeconds(100);
        // Heavy missile ships come one at a time at a fixed count, first for ship 1 and then, 30
        // seconds later, for ship 3. The last spawn lands 460 game seconds after the routine
        // starts.
        spawnLeftCenter.Spawn(1, heavyMissileShip, convoyShip_1);

        yield return new WaitForGameSeconds(30);
        spawnRightCenter.Spawn(1, heavyMissileShip, convoyShip_3);
    }
}
