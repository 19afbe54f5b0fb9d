/*
 * Escort mission around one ship. Begin starts the opening dialog, puts enemyConvoyShip on its
 * path and starts the timeline coroutine. The timeline starts the ship after 1 second and spawns
 * waves from two points, many tied to that ship. At 301 seconds it launches an endless repeating
 * attack.
 */
using System.Collections;
using UnityEngine;

public class Mission_Protect_Ally_Ship : MissionBase
{
    public DialogData startDialog;

    public SpawnPoint spawnT;
    public SpawnPoint spawnL;

    public ShipPath convoyPath;

    public EscortedShip enemyConvoyShip;

    public EnemyAttackSpaceshipBehaviour laserShipPrefab;
    public EnemyAttackSpaceshipBehaviour kamikazeShipPreafb;

    private Coroutine missionRoutine;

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

    private System.Collections.IEnumerator MissionRoutine()
    {
        yield return new WaitForGameSeconds(1);
        enemyConvoyShip.StartMoving();

        yield return new WaitForGameSeconds(30);
        spawnT.Spawn(2, laserShipPrefab, null);

        yield return new WaitForGameSeconds(210);

        // спавним бомберов
        spawnL.Spawn(10, kamikazeShipPreafb, enemyConvoyShip);

        // Спавним бомберов
        spawnL.Spawn(10, kamikazeShipPreafb, null);

        //Спавним обычных кораблей
        spawnL.Spawn(5, laserShipPrefab, null);
        yield return new WaitForGameSeconds(60);

        spawnL.Spawn(3, laserShipPrefab, enemyConvoyShip);
        spawnL.Spawn(5, laserShipPrefab, null);
        spawnL.Spawn(20, kamikazeShipPreafb, enemyConvoyShip);

        // This loop is not stored in missionRoutine, so stopping that handle in Begin leaves it
        // running.
        StartCoroutine(ContinuousAttack());

        yield return new WaitForGameSeconds(30);

        spawnL.Spawn(20, kamikazeShipPreafb, enemyConvoyShip);

        yield return new WaitForGameSeconds(100);

        // Last timeline wave, at 431 seconds; after it only ContinuousAttack keeps spawning.
        spawnL.Spawn(10, laserShipPrefab, enemyConvoyShip);
        spawnL.Spawn(10, kamikazeShipPreafb, null);
    }

    /// <summary>
    /// Loops with no exit. Every 32 game seconds it sends 9 kamikaze, then 3 lasers a second later,
    /// then 7 kamikaze a second after that, all tied to the ship.
    /// </summary>
    private IEnumerator ContinuousAttack()
    {
        while (true)
        {
            yield return new WaitForGameSeconds(30);
            spawnL.Spawn(9, kamikazeShipPreafb, enemyConvoyShip);
            yield return new WaitForGameSeconds(1); 
            spawnL.Spawn(3, laserShipPrefab, enemyConvoyShip);
            yield return new WaitForGameSeconds(1);
            spawnL.Spawn(2, kamikazeShipPreafb, enemyConvoyShip);
            spawnL.Spawn(5, kamikazeShipPreafb, enemyConvoyShip);
        }
    }
}
