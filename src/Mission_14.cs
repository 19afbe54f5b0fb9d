/*
 * Convoy mission that places five mother ships on the map at the start, together with three
 * escorted ships on separate paths. Begin only gives the convoy ships their paths. The coroutine
 * then starts the ships 20 game seconds apart and later, at timed points, changes the
 * defenseTarget of chosen mother ships that still exist.
 */
using UnityEngine;
using System.Collections;

public class Mission_14 : MissionBase
{
    public DialogData startDialog;

    public SpawnPoint spawnTop;
    public SpawnPoint spawnRightTop;
    public SpawnPoint spawnRight;

    public ShipPath path_1;
    public ShipPath path_2;
    public ShipPath path_3;

    public EscortedShip convoyShip_1;
    public EscortedShip convoyShip_2;
    public EscortedShip convoyShip_3;

    public EnemyAttackSpaceshipBehaviour mother_1;
    public EnemyAttackSpaceshipBehaviour mother_2;
    public EnemyAttackSpaceshipBehaviour mother_3;
    public EnemyAttackSpaceshipBehaviour mother_4;
    public EnemyAttackSpaceshipBehaviour mother_5;

    public EnemyAttackSpaceshipBehaviour laserShip;
    public EnemyAttackSpaceshipBehaviour kamikazeShip;
    public EnemyAttackSpaceshipBehaviour heavyMissileShip;
    public EnemyAttackSpaceshipBehaviour missileShip;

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

        Game.Instance.map.AddSpaceObject(mother_1);
        Game.Instance.map.AddSpaceObject(mother_2);
        Game.Instance.map.AddSpaceObject(mother_3);
        Game.Instance.map.AddSpaceObject(mother_4);
        Game.Instance.map.AddSpaceObject(mother_5);

        // Ships are given paths here but not started; MissionRoutine sets them moving one after
        // another.
        convoyShip_1.InitShip(path_1);
        convoyShip_2.InitShip(path_2);
        convoyShip_3.InitShip(path_3);

        missionRoutine = StartCoroutine(MissionRoutine());
    }

    IEnumerator MissionRoutine()
    {
        // The null-conditional calls skip any convoy ship whose reference is null by the time the
        // routine reaches it.
        convoyShip_1?.StartMoving();

        yield return new WaitForGameSeconds(20f);

        convoyShip_2?.StartMoving();

        yield return new WaitForGameSeconds(20f);

        convoyShip_3?.StartMoving();

        yield return new WaitForGameSeconds(180);

        // Mother ship 1 is retargeted 220 game seconds in (20+20+180), and only if it is assigned
        // and not destroyed. A lost mother ship is skipped rather than touched.
        if (mother_1 != null && !mother_1.IsDestroyed)
        {
            mother_1.defenseTarget = convoyShip_1;
        }

        yield return new WaitForGameSeconds(200);

        if (mother_2 != null && !mother_2.IsDestroyed)
        {
            mother_2.defenseTarget = convoyShip_2;
        }

        yield return new WaitForGameSeconds(100);

        // At 520 game seconds mother_4 gets a null defenseTarget. Mother_2 was changed at 420
        // seconds, mother_5 follows at 570, and mother_3 is not changed by this routine.
        if (mother_4 != null && !mother_4.IsDestroyed)
        {
            mother_4.defenseTarget = null;
        }

        yield return new WaitForGameSeconds(50);

        if (mother_5 != null && !mother_5.IsDestroyed)
        {
            mother_5.defenseTarget = convoyShip_3;
        }
    }
}
