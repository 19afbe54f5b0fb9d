/*
 * Follows map nodes as they are added and removed, and keeps one pooled level badge over each
 * built node whose data lists at least two levels. A node added to the map is subscribed to its
 * level changes, which re-pick its badge sprite. Removal unsubscribes the node and returns its
 * badge to the pool.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps one pooled level badge over each built node that has more than one level. The badge
/// prefab is the first whose maxLevel covers the node's level count.
/// </summary>
public class LevelsUIManger : MonoBehaviour
{
    [SerializeField]
    private LevelIconData[] levelIcons;

    private readonly Dictionary<NodeBehaviour, LevelIcon> levelUIs = new Dictionary<NodeBehaviour, LevelIcon>();

    public ObjectLevelUI GetLevelUI(NodeBehaviour node)
    {
        LevelIcon levelUI;
        return levelUIs.TryGetValue(node, out levelUI) ? levelUI : null;
    }

    private void OnEnable()
    {
        MonoSingletone<Game>.Instance.map.onNodeBehaviourAdded += Subscribe;
        MonoSingletone<Game>.Instance.map.onNodeBehaviourRemoved += Remove;
    }

    private void OnDisable()
    {
        if (MonoSingletone<Game>.Instance != null)
        {
            MonoSingletone<Game>.Instance.map.onNodeBehaviourAdded -= Subscribe;
            MonoSingletone<Game>.Instance.map.onNodeBehaviourRemoved -= Remove;
        }
    }

    /// <summary>
    /// The immediate UpdateLevel covers a node that is already built when it is added.
    /// </summary>
    private void Subscribe(NodeBehaviour node)
    {
        node.onLevelChanged += UpdateLevel;
        UpdateLevel(node);
    }

    private void UpdateLevel(NodeBehaviour node)
    {
        int levelsCount = node.objectData.levels.Count;
        if (!node.IsBuilded() || levelsCount < 2)
            return;

        LevelIcon levelUI;
        if (!levelUIs.TryGetValue(node, out levelUI))
        {
            // The first matching entry wins: with entries of maxLevel 3 and 5, a node with 4
            // levels gets the second prefab. When no entry covers the node, no badge is made, and
            // the node is checked again on its next level change.
            for (int i = 0; i < levelIcons.Length && levelUI == null; i++)
            {
                if (levelIcons[i].maxLevel >= levelsCount)
                    levelUI = PoolManager.GetFromPool(levelIcons[i].iconPrefab, transform);
            }

            if (levelUI == null)
                return;

            levelUI.Init(node.transform);
            levelUIs.Add(node, levelUI);
        }

        // Level is read as 1-based, so level 1 shows sprite 0, and any level past the sprite count
        // shows the last sprite.
        levelUI.SetLevelIcon(levelUI.levelSprites[Mathf.Clamp(node.Level - 1, 0, levelUI.levelSprites.Length - 1)]);
    }

    private void Remove(NodeBehaviour node)
    {
        node.onLevelChanged -= UpdateLevel;

        LevelIcon levelUI;
        if (levelUIs.TryGetValue(node, out levelUI))
        {
            levelUIs.Remove(node);
            PoolManager.PushToPool(levelUI);
        }
    }
}
