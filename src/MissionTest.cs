/*
 * Runs a scripted test mission in which enemy ships arrive on two tracks. Once the mission begins,
 * a coroutine spawns default ships from the top spawn point at fixed game-time intervals. A
 * listener on the mission's resource objective releases escalating mixed waves as the mined total
 * crosses thresholds. Init must run before any resource events arrive, because it subscribes that
 * listener, and Dispose removes it. The wave counter is the only state kept between calls; it
 * rises by one per qualifying event, so the threshold waves fire strictly in order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MissionTest : MissionBase
{
    public SpawnPoint spawnT;
    public SpawnPoint spawnRT;
    public SpawnPoint spawnR;

    public SpawnPoint spawnBR;
    public SpawnPoint spawnB;
    public SpawnPoint spawnL;

    public EnemyAttackSpaceshipBehaviour laserShip;
    public EnemyAttackSpaceshipBehaviour heavyLaserShip;
    public EnemyAttackSpaceshipBehaviour kamikazeShip;
    public EnemyAttackSpaceshipBehaviour missleShip;

    /// <summary>
    /// Handle of the running timed routine, kept so Begin can stop an earlier run before starting
    /// another.
    /// </summary>
    Coroutine missionRoutine;
    ResourceObjective resObjective;
    int wave = 0;

    public override void Init()
    {
        base.Init();
        // Null when the lookup finds no resource objective; then only the timed spawns happen.
        resObjective = GetObjective<ResourceObjective>();
        if(resObjective != null)
        {
            resObjective.onResourceProgressChanged += OnResourceProgressChanged;
        }
    }

    public override void Dispose()
    {
        base.Dispose();

        if (resObjective != null)
        {
            resObjective.onResourceProgressChanged -= OnResourceProgressChanged;
        }
    }

    public override void Begin()
    {
        base.Begin();

        if (missionRoutine != null) StopCoroutine(missionRoutine);
        missionRoutine = StartCoroutine(MissionRoutine());
    }

    IEnumerator MissionRoutine()
    {
        // Delays are in game seconds, so the last spawn lands about 221 game seconds after Begin
        // (1 + 100 + 60 + 60).
        yield return new WaitForGameSeconds(1f);

        spawnT.Spawn(1);


        yield return new WaitForGameSeconds(100f);

        spawnT.Spawn(3);

        yield return new WaitForGameSeconds(60f);

        spawnT.Spawn(3);

        yield return new WaitForGameSeconds(60f);

        spawnT.Spawn(5);
    }

    /// <summary>
    /// Each call fires at most one wave, because every branch also requires a specific wave index.
    /// Example: a single jump from 0 to 5000 fires only wave 0 through the &gt;600 branch. Wave 1
    /// then waits for the next progress event, which still exceeds 1500, and the later waves follow
    /// one per event.
    /// </summary>
    private void OnResourceProgressChanged(int resource)
    {
        if(resource > 4800 && wave == 7)
        {
            spawnL.Spawn(5, laserShip);
            spawnL.Spawn(4, heavyLaserShip);

            spawnB.Spawn(2, heavyLaserShip);

            spawnB.Spawn(10, kamikazeShip);

            spawnB.Spawn(5, missleShip);

            wave++;
        }
        else if(resource > 4000 && wave == 6)
        {
            spawnT.Spawn(7, heavyLaserShip);
            spawnRT.Spawn(5, laserShip);
            spawnR.Spawn(5, kamikazeShip);
            spawnR.Spawn(5, heavyLaserShip);
            wave++;
        }
        else if (resource > 3500 && wave == 5)
        {
            spawnT.Spawn(7, heavyLaserShip);
            spawnRT.Spawn(5, laserShip);
            spawnR.Spawn(5, kamikazeShip);
            spawnR.Spawn(3, missleShip);
            wave++;
        }
        else if (resource > 3000 && wave == 4)
        {
            spawnT.Spawn(4, heavyLaserShip);
            spawnRT.Spawn(4, laserShip);
            spawnR.Spawn(5, kamikazeShip);
            wave++;
        }
        else if (resource > 2500 && wave == 3)
        {
            spawnT.Spawn(3, heavyLaserShip);
            spawnRT.Spawn(3, laserShip);
            spawnR.Spawn(5, kamikazeShip);
            wave++;
        }
        else if(resource > 2000 && wave == 2)
        {
            spawnT.Spawn(10, laserShip);
            wave++;
        }
        else if(resource > 1500 && wave == 1)
        {
            spawnT.Spawn(5, kamikazeShip);
            spawnR.Spawn(2, laserShip);
            wave++;
        }
        else if( resource > 600 && wave == 0)
        {
            spawnT.Spawn(3, laserShip);
            wave++;
        }
    }
}
