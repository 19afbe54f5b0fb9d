/*
 * Catalogue entry for one space object type, with display keys, icons and per-level data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
    
[Serializable]
public class ObjectData
{
    public string nameKey;
    public string descriptionKey;

    public ResearchType researchRequired;

    public Sprite smallIcon;
    public Sprite bigIcon;

    public SpaceObjectCategoty category;
    public SpaceObjectType objectType;

    public List<ObjectLevelData> levels;

    public ObjectLevelData GetLevelData(int level)
    {
        int dataLevel = level - 1;
        // Maps a 1-based level to an index clamped to the list. Level 0 gives index 0, and level 5
        // with three entries gives index 2. The levels list must not be empty.
        dataLevel = dataLevel > 0 ? dataLevel >= levels.Count ? levels.Count - 1 : dataLevel : 0;
        return levels[dataLevel];
    }
}
