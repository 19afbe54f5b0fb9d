/*
 * Each frame collects the ally and enemy objects inside the mission's map area, places a pooled
 * dot for each one and returns the dots of objects no longer collected to the pool. Map signals
 * get their dots through the event bus and leave only on removeMapSignal, because the per-frame
 * sweep skips them. Dot positions are scaled from the area's rectangle to the minimap size.
 * Disabling the minimap returns every dot to the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Minimap of the mission's map area: a dot for each ally and enemy inside the area and for each
/// map signal. onMovingObjectShown is raised the first time a ship shows on it.
/// </summary>
public class MiniMap : MonoBehaviour
{
    public event Action<BaseBehaviour> onMovingObjectShown;

    [SerializeField]
    private MiniMapDot dotPrefab;
    [SerializeField]
    private Vector2 size;
    [SerializeField]
    private Color allyColor;
    [SerializeField]
    private Color enemyColor;
    [SerializeField]
    private Color signalColor;

    private MapArea mapArea;
    private readonly Dictionary<BaseBehaviour, MiniMapDot> dots = new Dictionary<BaseBehaviour, MiniMapDot>();
    /// <summary>
    /// Ships already reported through onMovingObjectShown. This set is cleared on disable, so a
    /// ship is reported again once the minimap is enabled again.
    /// </summary>
    private readonly HashSet<BaseBehaviour> shownObjects = new HashSet<BaseBehaviour>();

    private void OnEnable()
    {
        // Looked up once per enable. With no area, every object counts as inside and world
        // positions are used unscaled.
        mapArea = FindObjectOfType<MapArea>();
        MonoSingletone<Game>.Instance.events.addMapSignal.Subscribe(AddSignal);
        MonoSingletone<Game>.Instance.events.removeMapSignal.Subscribe(RemoveDot);
    }

    private void OnDisable()
    {
        if (MonoSingletone<Game>.Instance != null)
        {
            MonoSingletone<Game>.Instance.events.addMapSignal.Unsubscribe(AddSignal);
            MonoSingletone<Game>.Instance.events.removeMapSignal.Unsubscribe(RemoveDot);
        }

        foreach (var dot in dots.Values)
            PoolManager.PushToPool(dot);
        dots.Clear();
        shownObjects.Clear();
    }

    private void AddSignal(MapSignal signal)
    {
        ShowDot(signal, signalColor);
    }

    private void Update()
    {
        var map = MonoSingletone<Game>.Instance.map;
        var tracked = new HashSet<BaseBehaviour>();

        foreach (var obj in map.AlliesObjects)
            Track(obj, allyColor, tracked);
        foreach (var obj in map.EnemiesObjects)
            Track(obj, enemyColor, tracked);

        // Objects to remove are gathered first because the dictionary cannot change while its keys
        // are being enumerated.
        var gone = new List<BaseBehaviour>();
        foreach (var obj in dots.Keys)
        {
            if (!(obj is MapSignal) && !tracked.Contains(obj))
                gone.Add(obj);
        }
        foreach (var obj in gone)
            RemoveDot(obj);
    }

    private void Track(SpaceObjectBehaviour obj, Color color, HashSet<BaseBehaviour> tracked)
    {
        if (mapArea != null && !mapArea.Rect.Contains(obj.transform.position))
            return;

        tracked.Add(obj);
        ShowDot(obj, color);

        if (obj is BaseSpaceshipBehaviour && shownObjects.Add(obj))
            onMovingObjectShown?.Invoke(obj);
    }

    private void ShowDot(BaseBehaviour obj, Color color)
    {
        MiniMapDot dot;
        if (!dots.TryGetValue(obj, out dot))
        {
            dot = PoolManager.GetFromPool(dotPrefab, transform);
            // The colour is set only when the dot is created, so an object keeps the colour of the
            // list it first appeared in.
            dot.SetColor(color);
            dots.Add(obj, dot);
        }

        dot.SetPosition(ToMapPosition(obj.transform.position));
    }

    private void RemoveDot(BaseBehaviour obj)
    {
        MiniMapDot dot;
        if (dots.TryGetValue(obj, out dot))
        {
            dots.Remove(obj);
            PoolManager.PushToPool(dot);
        }
    }

    private Vector2 ToMapPosition(Vector2 worldPosition)
    {
        if (mapArea == null)
            return worldPosition;

        var rect = mapArea.Rect;
        // With a rect at x -10, a width of 20 and a size.x of 100, world x 0 maps to (0 + 10) / 20
        // * 100 = 50.
        return new Vector2((worldPosition.x - rect.x) / rect.width * size.x, (worldPosition.y - rect.y) / rect.height * size.y);
    }
}
