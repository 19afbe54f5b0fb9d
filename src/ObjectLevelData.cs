/*
 * Cost, energy, recycle reward and prefab for one level; index 0 holds level 1.
 */
using System;

[Serializable]
public class ObjectLevelData
{ 
    public int mineralsRequired;
    public ResearchableInt energyRequired;
    public ResearchableInt recycleReward;
    public SpaceObjectBehaviour objectPrefab;
}
