using UnityEngine;

/// <summary>
/// Level badge prefab, with one sprite for each level.
/// </summary>
public class LevelIcon : ObjectLevelUI
{
    public Sprite[] levelSprites;
}
