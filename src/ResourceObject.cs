/*
 * Map object holding a finite amount of one resource type. Every change to ResourceCount goes
 * through its setter, which updates the progress animator and raises onResourceCountChanged.
 * TryToGetResource drains the stock and raises onEmpty. Each ResourcePoint turns a local offset
 * into a world position on its resource object.
 */
using System;
using UnityEngine;

public class ResourceObject : SpaceObjectBehaviour, ISelectableWorldObject
{
    public event Action<ResourceObject> onResourceCountChanged;
    public event Action onEmpty;

    public ResourceType resourceType;
    public ResourcePoint[] ResourcePoints;

    [SerializeField]
    private ObjectsVisibilityProgressAnimator progressAnimator;

    [SerializeField]
    private int m_initialResourceCount;

    [SerializeField]
    private int m_resourceCount;

    [SerializeField]
    private int m_prefabID;

    public int PrefabID => m_prefabID;

    public int ResourceCount
    {
        get => m_resourceCount;
        protected set
        {
            m_resourceCount = value;
            progressAnimator.SetProgress(m_resourceCount, InitialResourceCount);
            onResourceCountChanged?.Invoke(this);
        }
    }

    public int InitialResourceCount => m_initialResourceCount;

    protected override void Awake()
    {
        base.Awake();
        progressAnimator.SetProgress(ResourceCount, InitialResourceCount);
    }

    public int TryToGetResource(int count)
    {
        // Requests above the stock are cut down. For example, with 30 left, a request for 50
        // returns 30 and leaves 0.
        if (ResourceCount < count)
            count = ResourceCount;

        ResourceCount -= count;
        // onEmpty fires on every call that ends at or below 0, including later calls that take
        // nothing.
        if (ResourceCount <= 0)
            onEmpty?.Invoke();

        return count;
    }

    public bool IsEmpty() => ResourceCount <= 0;


    public virtual void OnWorldSelect()
    {
        // Only objects on the built layer publish a selection. Deselection always publishes.
        if (gameObject.layer == Game.BUILDED_LAYER)
            MonoSingletone<Game>.Instance.events.objectSelected.Publish(this);
    }

    public virtual void OnWorldDeselect()
    {
        MonoSingletone<Game>.Instance.events.objectDeselected.Publish(this);
    }

    public void PlaceOnMap()
    {
        MonoSingletone<Game>.Instance.map.Add(this);
    }

    public void RemoveFromMap()
    {
        MonoSingletone<Game>.Instance.map.Remove(this);
    }


    public override void DestroyImmediate()
    {
        // The object is marked destroyed and removed from the map before the destroy callback and
        // the GameObject destroy run. Base DestroyImmediate is not called.
        IsDestroyed = true;
        RemoveFromMap();
        OnObjectDestroy(this);
        Destroy(gameObject);
    }
}



[System.Serializable]
public class ResourcePoint : ILinkable
{
    public Vector3 LocalPosition;
    public ResourceObject resourceObject;
    /// <summary>
    /// Converts the local offset into world space with the resource object's transform.
    /// </summary>
    public Vector3 LinkPosition => resourceObject.transform.TransformPoint(LocalPosition);
}
