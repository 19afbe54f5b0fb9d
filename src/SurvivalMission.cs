/*
 * Mission built from MissionGenerator output. PreLoad applies the generated resources and start
 * position, loads the map and picks spawn points far from the start. Begin then runs the generated
 * attack scenario on those points.
 */
using System.Collections.Generic;
using UnityEngine;

public class SurvivalMission : MissionBase
{
    [SerializeField] private EnergyStation energyStation;
    [SerializeField] private MissionGenerator generator;
    [SerializeField] private MapGenerator mapGenerator;
    [SerializeField] private SpawnPoint[] spawns;
    private List<SpawnPoint> activeSpawns;

    public override void PreLoad()
    {
        base.PreLoad();
        startResources = generator.MissionData.startResources;
        energyStation.transform.position = generator.MissionData.startPosition;
        initialCameraPosition = generator.MissionData.startPosition;
        mapGenerator.LoadMapData(generator.MissionData.mapData);

        activeSpawns = new List<SpawnPoint>();
        for (int i = 0; i < spawns.Length; i++)
        {
            // Only spawn points more than 60 units from the start position become active; a point
            // at exactly 60 is left out.
            if(Vector2.Distance(spawns[i].transform.position, generator.MissionData.startPosition) > 60)
            {
                activeSpawns.Add(spawns[i]);
            }
        }
    }

    public override void Begin()
    {
        base.Begin();
        // PreLoad must run first, because activeSpawns is created there; the scenario coroutine
        // runs on this component.
        StartCoroutine(generator.MissionData.scenario.InitScenarioRoutine(activeSpawns));
    }
}
