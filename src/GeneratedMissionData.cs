/*
 * Plain holder for one generated mission's settings, filled in by MissionGenerator and read at
 * load.
 */
using UnityEngine;

public class GeneratedMissionData
{
    public int startResources;
    public Vector2 startPosition;
    public int mapSize;
    public MapData mapData;
    public string backgroundName;
    public EnemyAttackScenerioBase scenario;
}
