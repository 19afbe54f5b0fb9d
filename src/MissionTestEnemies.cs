/*
 * Debug mission for spawning enemies by hand. Each frame Update reads the number keys and triggers
 * one spawn point, using spawnCount as the batch size where the call takes a count. The else-if
 * chain handles at most one key per frame, in the order written. Begin is overridden empty, so
 * starting this mission runs none of the base start logic.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MissionTestEnemies : MissionBase
{
    public SpawnPoint laserShipsSpawn;
    public SpawnPoint missleShipsSpawn;
    public SpawnPoint fastLaserShipsSpawn;
    public SpawnPoint terrorShipsSpawn;
    public SpawnPoint motherShipsSpawn;

    public SpawnPoint warpShipsSpawn;

    public EscortedShip enemyConvoyShip;

    public SpawnPoint heavyMissleShipsSpawn;

    public int spawnCount = 1;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            laserShipsSpawn.Spawn(spawnCount);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            missleShipsSpawn.Spawn(spawnCount);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            fastLaserShipsSpawn.Spawn(spawnCount);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            terrorShipsSpawn.Spawn(spawnCount);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            motherShipsSpawn.Spawn(spawnCount);
        }
        else if(Input.GetKeyDown(KeyCode.Alpha0))
        {
            // Key 0 calls the terror spawn point 1000 times in one frame, each time with
            // spawnCount ships.
            for (int i = 0; i < 1000; i++)
            {
                terrorShipsSpawn.Spawn(spawnCount);
            }
        }
        else if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            Game.Instance.map.AddSpaceObject(enemyConvoyShip);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            // Spawns the ship type assigned to the fast laser spawn point, but through the warp
            // spawn point.
            warpShipsSpawn.Spawn(fastLaserShipsSpawn.ship);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            heavyMissleShipsSpawn.Spawn();
        }
    }

    public override void Begin()
    {
    }

    /// <summary>
    /// Waits 5 game seconds, then makes 500 spawn calls on the terror spawn point.
    /// </summary>
    IEnumerator TestRoutine()
    {
        yield return new WaitForGameSeconds(5f);

        for (int i = 0; i < 500; i++)
        {
            terrorShipsSpawn.Spawn(spawnCount);
        }
    }
}
