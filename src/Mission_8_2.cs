/*
 * Runs a convoy mission. Begin plays the dialog, gives each of three enemy convoy ships its path,
 * registers them on the map and restarts MissionRoutine. The routine starts the convoys on a timed
 * schedule and spawns laser groups, most of which are passed a convoy ship as a third argument.
 */
using System.Collections;
using UnityEngine;

public class Mission_8_2 : MissionBase {
    public DialogData startDialog;

    public SpawnPoint spawnPoint;

    public ShipPath convoyPath_1;
    public ShipPath convoyPath_2;
    public ShipPath convoyPath_3;

    public EscortedShip enemyConvoyShip_1;
    public EscortedShip enemyConvoyShip_2;
    public EscortedShip enemyConvoyShip_3;

    public EnemyAttackSpaceshipBehaviour laserShipPrefab;
    public EnemyAttackSpaceshipBehaviour kamikazeShipPreafb;

    private Coroutine missionRoutine;
    public override void Begin() {
        base.Begin();
        Game.Instance.dialogs.StartDialog(startDialog);

        if (missionRoutine != null) {
            StopCoroutine(missionRoutine);
        }

        // Each convoy ship gets its path here, long before StartMoving is called on it in
        // MissionRoutine.
        enemyConvoyShip_1.InitShip(convoyPath_1);
        enemyConvoyShip_2.InitShip(convoyPath_2);
        enemyConvoyShip_3.InitShip(convoyPath_3);
        Game.Instance.map.AddSpaceObject(enemyConvoyShip_1);
        Game.Instance.map.AddSpaceObject(enemyConvoyShip_2);
        Game.Instance.map.AddSpaceObject(enemyConvoyShip_3);

        missionRoutine = StartCoroutine(MissionRoutine());
    }

    private IEnumerator MissionRoutine() {
        // Convoys 1 and 2 set off 200 s after Begin and convoy 3 at 350 s. A group without a
        // convoy argument arrives at 450 s, and the last two groups arrive at 600 s.
        yield return new WaitForGameSeconds(200);

        enemyConvoyShip_1.StartMoving();
        enemyConvoyShip_2.StartMoving();
        spawnPoint.Spawn(Difficulty.Int(3, 3, 5), laserShipPrefab, enemyConvoyShip_1);
        spawnPoint.Spawn(Difficulty.Int(3, 3, 5), laserShipPrefab, enemyConvoyShip_2);
        yield return new WaitForGameSeconds(150);

        enemyConvoyShip_3.StartMoving();
        spawnPoint.Spawn(Difficulty.Int(5, 5, 10), laserShipPrefab, enemyConvoyShip_3);
        yield return new WaitForGameSeconds(100);

        spawnPoint.Spawn(Difficulty.Int(6, 6, 10), laserShipPrefab);
        yield return new WaitForGameSeconds(150);

        spawnPoint.Spawn(Difficulty.Int(3, 3, 5), laserShipPrefab, enemyConvoyShip_3);
        spawnPoint.Spawn(Difficulty.Int(3, 3, 5), laserShipPrefab);
    }
}
