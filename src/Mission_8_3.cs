/*
 * Scripted escort mission. Begin starts the opening dialog, puts the five convoy ships on three
 * paths, adds them to the map and starts a single timeline coroutine. The timeline starts convoy
 * ships one at a time and spawns enemy waves from three points between waits in game seconds. Some
 * waves get a convoy ship as their third argument and the rest get null. Most counts come from
 * Difficulty.Int with three values.
 */
using UnityEngine;

public class Mission_8_3 : MissionBase
{
    public DialogData startDialog;

    public SpawnPoint spawnPointBottom;
    public SpawnPoint spawnPointBottomLeft;
    public SpawnPoint spawnPointLeft;

    public ShipPath convoyPath_1;
    public ShipPath convoyPath_2;
    public ShipPath convoyPath_3;

    public EscortedShip convoyShip_1;
    public EscortedShip convoyShip_2;
    public EscortedShip convoyShip_3;
    public EscortedShip convoyShip_4;
    public EscortedShip convoyShip_5;

    public EnemyAttackSpaceshipBehaviour laserShipPrefab;
    public EnemyAttackSpaceshipBehaviour kamikazeShipPreafb;
    public EnemyAttackSpaceshipBehaviour missileShipPreafb;

    /// <summary>
    /// Holds the running timeline so that a repeated Begin can stop the old one before starting a
    /// new one.
    /// </summary>
    private Coroutine missionRoutine;

    public override void Begin()
    {
        base.Begin();

        Game.Instance.dialogs.StartDialog(startDialog);

        if (missionRoutine != null)
        {
            StopCoroutine(missionRoutine);
        }

        // Ships 4 and 5 reuse paths 1 and 2, but the timeline starts them long after the earlier
        // ships on those paths.
        convoyShip_1.InitShip(convoyPath_1);
        convoyShip_2.InitShip(convoyPath_2);
        convoyShip_3.InitShip(convoyPath_3);
        convoyShip_4.InitShip(convoyPath_1);
        convoyShip_5.InitShip(convoyPath_2);

        Game.Instance.map.AddSpaceObject(convoyShip_1);
        Game.Instance.map.AddSpaceObject(convoyShip_2);
        Game.Instance.map.AddSpaceObject(convoyShip_3);
        Game.Instance.map.AddSpaceObject(convoyShip_4);
        Game.Instance.map.AddSpaceObject(convoyShip_5);
        missionRoutine = StartCoroutine(MissionRoutine());
    }

    /// <summary>
    /// Counting from Begin, the convoy ships start at 0, 20, 350, 390 and 650 game seconds, and the
    /// last kamikaze trio spawns at 1050; changing any wait shifts every later event.
    /// </summary>
    private System.Collections.IEnumerator MissionRoutine()
    {
        // Первый конвой
        convoyShip_1.StartMoving();
        yield return new WaitForGameSeconds(20);

        // Второй конвой
        convoyShip_2.StartMoving();
        yield return new WaitForGameSeconds(60);

        // Первый спавн боевой поддержки
        spawnPointBottomLeft.Spawn(Difficulty.Int(3, 3, 5), laserShipPrefab,null); 
        yield return new WaitForGameSeconds(60);

        // Второй спавн боевой поддержки
        spawnPointBottomLeft.Spawn(Difficulty.Int(4, 4, 7), laserShipPrefab, null);
        yield return new WaitForGameSeconds(90);

        // At 230 seconds these two waves are tied to the first two convoy ships, which by then
        // have been moving for 230 and 210 seconds.
        spawnPointBottom.Spawn(Difficulty.Int(6, 6, 10), laserShipPrefab, convoyShip_1);
        spawnPointBottom.Spawn(Difficulty.Int(7, 7, 12), laserShipPrefab, convoyShip_2);
        yield return new WaitForGameSeconds(50);

        spawnPointBottomLeft.Spawn(Difficulty.Int(7, 7, 12), laserShipPrefab, null);
        yield return new WaitForGameSeconds(55);

        // Спавн камикадзе
        spawnPointLeft.Spawn(Difficulty.Int(12, 12, 20), kamikazeShipPreafb, null);
        yield return new WaitForGameSeconds(15);

        // Спавн третьего конвоя
        convoyShip_3.StartMoving();
        yield return new WaitForGameSeconds(40);

        convoyShip_4.StartMoving();

        spawnPointLeft.Spawn(Difficulty.Int(6, 6, 10), laserShipPrefab, null);
        yield return new WaitForGameSeconds(100);

        // At 490 seconds four waves spawn together, two of them tied to convoy ship 3; ship 4's
        // pair follows 40 seconds later.
        spawnPointBottomLeft.Spawn(Difficulty.Int(2, 2, 3), missileShipPreafb, null);
        spawnPointBottom.Spawn(Difficulty.Int(6, 6, 10), missileShipPreafb, convoyShip_3);
        spawnPointBottom.Spawn(Difficulty.Int(4, 4, 7), laserShipPrefab, convoyShip_3);
        spawnPointBottom.Spawn(Difficulty.Int(6, 6, 10), missileShipPreafb, null);
        yield return new WaitForGameSeconds(40);
        spawnPointBottom.Spawn(Difficulty.Int(4, 4, 7), laserShipPrefab, convoyShip_4);
        spawnPointBottom.Spawn(Difficulty.Int(6, 6, 10), missileShipPreafb, convoyShip_4);
        yield return new WaitForGameSeconds(120);

        // 5 конвой 
        convoyShip_5.StartMoving();
        yield return new WaitForGameSeconds(100);

        spawnPointBottom.Spawn(Difficulty.Int(12, 12, 20), missileShipPreafb, convoyShip_5);
        spawnPointBottomLeft.Spawn(Difficulty.Int(6, 6, 10), missileShipPreafb, null);
        spawnPointLeft.Spawn(Difficulty.Int(12, 12, 20), kamikazeShipPreafb, null);
        yield return new WaitForGameSeconds(100);

        spawnPointBottom.Spawn(Difficulty.Int(6, 6, 10), laserShipPrefab, convoyShip_5);
        spawnPointBottomLeft.Spawn(Difficulty.Int(6, 6, 10), missileShipPreafb, null);
        spawnPointBottomLeft.Spawn(Difficulty.Int(12, 12, 20), kamikazeShipPreafb, null);
        spawnPointLeft.Spawn(Difficulty.Int(6, 6, 10), laserShipPrefab, null);
        yield return new WaitForGameSeconds(200);

        // The routine ends after this final wave, with no further wait or spawn.
        spawnPointBottom.Spawn(Difficulty.Int(12, 12, 20), kamikazeShipPreafb, null);
        spawnPointLeft.Spawn(Difficulty.Int(12, 12, 20), kamikazeShipPreafb, null);
        spawnPointBottomLeft.Spawn(Difficulty.Int(12, 12, 20), kamikazeShipPreafb, null);
    }
}
