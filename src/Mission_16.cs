/*
 * Five-ship convoy mission in which the escorted ships are added to the map one at a time inside
 * the coroutine, each with a group of allies assigned to it. Convoy ships 1, 3 and 5 share the
 * center path, ship 2 takes the top path and ship 4 the bottom. Enemies arrive as SpawnForTime
 * bursts and single Spawn calls, and hard difficulty adds an extra heavy missile ship and an extra
 * mother ship. Begin shows the dialog and restarts the coroutine.
 */
using UnityEngine;
using System.Collections;

public class Mission_16 : MissionBase
{
    public DialogData startDialog;

    public SpawnPoint allySpawner;

    public SpawnPoint spawnTop;
    public SpawnPoint spawnTopLeft;
    public SpawnPoint spawnTopRight;
    public SpawnPoint spawnBottom;
    public SpawnPoint spawnBottomLeft;
    public SpawnPoint spawnBottomRight;
    public SpawnPoint spawnLeft;

    public ShipPath pathTop;
    public ShipPath pathCenter;
    public ShipPath pathBottom;

    public EscortedShip convoyShip_1;
    public EscortedShip convoyShip_2;
    public EscortedShip convoyShip_3;
    public EscortedShip convoyShip_4;
    public EscortedShip convoyShip_5;

    public EnemyAttackSpaceshipBehaviour laserShip;
    public EnemyAttackSpaceshipBehaviour kamikazeShip;
    public EnemyAttackSpaceshipBehaviour heavyMissileShip;
    public EnemyAttackSpaceshipBehaviour heavyLaserShip;
    public EnemyAttackSpaceshipBehaviour missileShip;

    public EnemyAttackSpaceshipBehaviour motherShip;

    Coroutine missionRoutine;

    public override void Begin()
    {
        base.Begin();

        Game.Instance.dialogs.StartDialog(startDialog);

        if (missionRoutine != null)
        {
            StopCoroutine(missionRoutine);
        }

        missionRoutine = StartCoroutine(MissionRoutine());
    }

    IEnumerator MissionRoutine()
    {
        // Ships are added and started inside the routine, so each one appears only when its step
        // is reached.
        Game.Instance.map.AddSpaceObject(convoyShip_1);
        convoyShip_1.InitShip(pathCenter);
        convoyShip_1.StartMoving();

        // Allies come from allySpawner with a null prefab argument and the new convoy ship as
        // their target. Later convoy ships get 3 allies instead of 5.
        allySpawner.Spawn(5, null, convoyShip_1);
        spawnTopRight.SpawnForTime(5, 10, laserShip, convoyShip_1);
        spawnBottomRight.SpawnForTime(5, 10, laserShip, convoyShip_2);

        yield return new WaitForGameSeconds(30);

        Game.Instance.map.AddSpaceObject(convoyShip_2);
        convoyShip_2.InitShip(pathTop);
        convoyShip_2.StartMoving();

        allySpawner.Spawn(3, null, convoyShip_2);

        yield return new WaitForGameSeconds(30);

        spawnTop.SpawnForTime(5, 10, missileShip);
        spawnBottom.SpawnForTime(5, 10, missileShip);

        yield return new WaitForGameSeconds(20);

        Game.Instance.map.AddSpaceObject(convoyShip_3);
        convoyShip_3.InitShip(pathCenter);
        convoyShip_3.StartMoving();

        allySpawner.Spawn(3, null, convoyShip_3);

        yield return new WaitForGameSeconds(50);

        Game.Instance.map.AddSpaceObject(convoyShip_4);
        convoyShip_4.InitShip(pathBottom);
        convoyShip_4.StartMoving();

        allySpawner.Spawn(3, null, convoyShip_4);

        yield return new WaitForGameSeconds(30);

        // The fifth convoy ship and the first mother ship appear 160 game seconds in
        // (30+30+20+50+30).
        Game.Instance.map.AddSpaceObject(convoyShip_5);
        convoyShip_5.InitShip(pathCenter);
        convoyShip_5.StartMoving();

        allySpawner.Spawn(3, null, convoyShip_5);

        //mothership
        spawnBottomRight.Spawn(1, motherShip, null);

        yield return new WaitForGameSeconds(50);

        spawnTop.SpawnForTime(3, 10, heavyLaserShip);
        spawnBottom.SpawnForTime(5, 10, missileShip);

        yield return new WaitForGameSeconds(120);

        spawnLeft.SpawnForTime(20, 30, kamikazeShip);
        spawnLeft.SpawnForTime(5, 30, laserShip, convoyShip_5);

        // Only hard difficulty adds this early heavy missile ship. The bottom-left one, 20 seconds
        // later, spawns on every difficulty.
        if (Difficulty.DifficultyValue == DifficultyValue.HARD)
        {
            spawnTopLeft.Spawn(1, heavyMissileShip, null);
        }

        yield return new WaitForGameSeconds(20);

        spawnBottomLeft.Spawn(1, heavyMissileShip, null);

        yield return new WaitForGameSeconds(50);

        spawnTop.Spawn(1, motherShip, null);

        // Hard difficulty adds a second mother ship from the bottom point.
        if (Difficulty.DifficultyValue == DifficultyValue.HARD)
        {
            spawnBottom.Spawn(1, motherShip, null);
        }

        spawnLeft.SpawnForTime(25, 50, laserShip);
        spawnLeft.Spawn(Difficulty.Int(3, 3, 5), laserShip, convoyShip_4);

        spawnLeft.SpawnForTime(50, 100, kamikazeShip);

        // Difficulty.Float supplies the wait before the last wave. Its third value, 190, is
        // shorter than the other two.
        yield return new WaitForGameSeconds(Difficulty.Float(210f, 210f, 190f));

        spawnLeft.SpawnForTime(30, 50, laserShip, convoyShip_5);
        spawnLeft.SpawnForTime(10, 30, heavyLaserShip);
    }
}
