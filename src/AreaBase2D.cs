/*
 * Base for 2D areas that detect each other by polling instead of by physics. Every enabled area
 * registers in the shared static Areas list. Areas with IsTrigger set run a coroutine that, every
 * updateDelta game seconds, tests the area against every other registered area and raises enter,
 * stay or exit callbacks, keeping the current contacts in overlaps. Disabling the area or calling
 * Dispose removes it from the list and from every trigger's contacts, which fires their exit
 * callbacks. Subclasses supply the shape through Size, Center, Overlap and Distance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public abstract class AreaBase2D : BaseBehaviour
{
    /// <summary>
    /// Registry of all enabled areas, shared by every subclass; OnEnable adds an area and Dispose
    /// removes it.
    /// </summary>
    public static readonly List<AreaBase2D> Areas = new List<AreaBase2D>();

    #region Public properties

    [SerializeField, HideInInspector]
    private bool m_isTrigger = false;
    public bool IsTrigger
    {
        get
        {
            return m_isTrigger;
        }
        set
        {
            // Only a real change has an effect, so setting the same value twice never starts a
            // second polling routine.
            if (m_isTrigger != value)
            {
                m_isTrigger = value;
                // Turning the trigger on while the object is inactive only stores the flag;
                // OnEnable starts polling later.
                if (m_isTrigger && isActiveAndEnabled)
                {
                    StartCoroutine(UpdateRoutine());
                }
                else
                {
                    // Turning the trigger off ends each current contact with OnAreaExit before
                    // polling stops.
                    ExitAllOverlaps();
                    StopAllCoroutines();
                }
            }
        }
    }

    [SerializeField, HideInInspector]
    private float updateDelta;
    public float UpdateDeltaTime
    {
        get
        {
            return updateDelta;
        }
    }
    public abstract float Size { get; }
    public virtual Vector2 Center
    {
        get
        {
            return transform.position;
        }
    }

    #endregion

    #region Public static methods

    /// <summary>
    /// Checks both directions because each shape's protected Overlap knows only its own geometry;
    /// for example, a point asks the other area whether it contains the point's center.
    /// </summary>
    public static bool IsOverlapped(AreaBase2D a, AreaBase2D b)
    {
        return a.Overlap(b) || b.Overlap(a);
    }

    /// <summary>
    /// Returns the first registered area, in registration order, that contains worldPos, or null
    /// when none does.
    /// </summary>
    public static AreaBase2D OverlapArea(Vector2 worldPos, float radius)
    {
        for (int i = 0; i < Areas.Count; i++)
        {
            if (Areas[i].Overlap(worldPos))
            {
                return Areas[i];
            }
        }

        return null;
    }

    #endregion

    #region Protected methods

    protected override void OnEnable()
    {
        base.OnEnable();

        Areas.Add(this);
        if (m_isTrigger)
        {
            StartCoroutine(UpdateRoutine());
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        // Disabling unregisters the area, ends its overlaps and stops its polling, so a disabled area
        // leaves no stale entries and OnEnable starts a single routine again.
        StopAllCoroutines();
        Dispose();
    }

    protected void Dispose()
    {
        Areas.Remove(this);
        // Runs after removal, so this area is no longer in Areas, and every trigger that still
        // lists it as a contact gets OnAreaExit.
        OnAreaRemoved(this);
        if (IsTrigger)
        {
            ExitAllOverlaps();
        }
    }

    private static void OnAreaRemoved(AreaBase2D area)
    {
        for (int i = 0; i < Areas.Count; i++)
        {
            if (Areas[i].IsTrigger)
            {
                Areas[i].RemovePossibleOverlap(area);
            }
        }
    }

    protected virtual void OnAreaStay(AreaBase2D overlapedArea)
    {
    }

    protected virtual void OnAreaEnter(AreaBase2D overlapedArea)
    {
    }

    protected virtual void OnAreaExit(AreaBase2D overlapedArea)
    {
    }

    #endregion

    #region Private functions

    private List<AreaBase2D> overlaps = new List<AreaBase2D>();

    /// <summary>
    /// Each pass compares this area with every other registered area. A newly overlapping area is
    /// added to overlaps and gets OnAreaEnter, one already listed gets OnAreaStay, and one no
    /// longer overlapping is removed with OnAreaExit.
    /// </summary>
    private IEnumerator UpdateRoutine()
    {
        yield return null; // let the other have time to initialize
        while (true)
        {
            for (int i = 0; i < Areas.Count; i++)
            {
                // Skips this area itself, so it never reports an overlap with itself.
                if (Areas[i].Equals(this))
                {
                    continue;
                }

                if (Overlap(Areas[i]))
                {
                    if (overlaps.Contains(Areas[i]))
                    {
                        OnAreaStay(Areas[i]);
                    }
                    else
                    {
                        overlaps.Add(Areas[i]);
                        OnAreaEnter(Areas[i]);
                    }
                }
                else
                {
                    RemovePossibleOverlap(Areas[i]);
                }
            }
            yield return new WaitForGameSeconds(updateDelta);
        }
    }

    private void RemovePossibleOverlap(AreaBase2D area)
    {
        if (overlaps.Contains(area))
        {
            overlaps.Remove(area);
            OnAreaExit(area);
        }
    }

    /// <summary>
    /// Fires every exit before clearing, so subclass callbacks run while the list is still intact.
    /// </summary>
    private void ExitAllOverlaps()
    {
        for (int i = 0; i < overlaps.Count; i++)
        {
            OnAreaExit(overlaps[i]);
        }
        overlaps.Clear();
    }

    /// <summary>
    /// Shape test against another area; IsOverlapped also tries the reverse direction.
    /// </summary>
    protected abstract bool Overlap(AreaBase2D area);

    #endregion

    #region Public functions

    public abstract bool Overlap(Vector2 worldPosition);
    public abstract float Distance(Vector2 worldPosition);

    #endregion
}
