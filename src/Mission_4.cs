/*
 * Mission built around an enemy convoy ship that follows a path. Begin sets the ship's path, adds
 * it to the map and restarts a coroutine. That coroutine starts the ship moving and spawns
 * kamikaze ships and then laser ships, with the convoy ship passed as their target argument.
 */
using UnityEngine;
using System.Collections;

public class Mission_4 : MissionBase
{
    public DialogData startDialog;

    public SpawnPoint spawnT;
    public ShipPath convoyPath;
    public EscortedShip enemyConvoyShip;
    public EnemyAttackSpaceshipBehaviour laserShipPrefab;
    public EnemyAttackSpaceshipBehaviour kamikazeShipPreafb;

    Coroutine missionRoutine;

    public override void Begin()
    {
        base.Begin();

        Game.Instance.dialogs.StartDialog(startDialog);

        if (missionRoutine != null)
        {
            StopCoroutine(missionRoutine);
        }

        enemyConvoyShip.InitShip(convoyPath);
        Game.Instance.map.AddSpaceObject(enemyConvoyShip);

        missionRoutine = StartCoroutine(MissionRoutine());
    }

    IEnumerator MissionRoutine()
    {
        // Movement begins one game second after Begin. The laser groups follow at 151 and 251 game
        // seconds.
        yield return new WaitForGameSeconds(1f);
        enemyConvoyShip.StartMoving();
        spawnT.Spawn(Difficulty.Int(7, 7, 15), kamikazeShipPreafb, enemyConvoyShip);
        
        yield return new WaitForGameSeconds(150f);
        spawnT.Spawn(Difficulty.Int(2, 2, 5), laserShipPrefab, enemyConvoyShip);

        yield return new WaitForGameSeconds(100f);
        spawnT.Spawn(Difficulty.Int(2, 2, 5), laserShipPrefab, enemyConvoyShip);
    }
}
