/*
 * Builds one GeneratedMissionData per instance on first access. It seeds UnityEngine.Random, then
 * draws the starting resources, background, map, start position and scenario in a fixed order, so
 * the same seed gives the same mission.
 */
using UnityEngine;

public class MissionGenerator : MonoBehaviour
{
    public int randomSeed;

    [SerializeField] private string[] backgroundsResources;
    [SerializeField] private MapData[] maps;
    [SerializeField] private EnemyAttackScenerioBase[] scenarios;

    private GeneratedMissionData generatedMission;
    private int m_seed;

    public int Seed
    {
        get
        {
            // A computed seed of zero is not kept and is computed again on the next read.
            if (m_seed == 0)
            {
                m_seed = DateTime.Date + randomSeed;
            }
            return m_seed;
        }
    }
    
    public GeneratedMissionData MissionData
    {
        get
        {
            if (generatedMission == null)
            {
                generatedMission = GenerateMission();
            }
            return generatedMission;
        }
    }

    private GeneratedMissionData GenerateMission()
    {
        var mission = new GeneratedMissionData();
        // InitState resets the global UnityEngine.Random state, which also affects later random
        // draws elsewhere; adding a draw here changes every later pick for the same seed.
        Random.InitState(Seed);

        mission.mapSize = 110;
        // The integer Range excludes its maximum, so this gives 600 to 1900 in steps of 100.
        mission.startResources = Random.Range(6, 20) * 100;
        mission.backgroundName = backgroundsResources[Random.Range(0, backgroundsResources.Length)];
        mission.mapData = maps[Random.Range(0, maps.Length)];
        mission.startPosition = mission.mapData.startPositions[Random.Range(0, mission.mapData.startPositions.Length)];
        mission.scenario = scenarios[Random.Range(0, scenarios.Length)];

        return mission;
    }
}
