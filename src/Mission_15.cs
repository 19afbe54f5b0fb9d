/*
 * Survival mission that spawns allied ships each time the wave objective signals its next spawn.
 * Init looks up the SurviveForWavesObjective and subscribes before base.Init runs, and Dispose
 * unsubscribes afterwards.
 */
using UnityEngine;

public class Mission_15 : MissionBase
{
    [SerializeField]
    SpawnPoint allySpawn;
    SurviveForWavesObjective waveObjective;

    public override void Init()
    {
        waveObjective = this.GetObjective<SurviveForWavesObjective>();
        waveObjective.onSpawnNext += SpawnAllies;
        base.Init();
    }

    public override void Dispose()
    {
        base.Dispose();
        waveObjective.onSpawnNext -= SpawnAllies;
    }

    void SpawnAllies()
    {
        allySpawn.Spawn(3);
    }
}
