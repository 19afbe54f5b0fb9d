/*
 * Draws a straight line between two ILinkable nodes and keeps it positioned. Init stores the nodes
 * and calls UpdatePositions, which passes the nodes' link positions to SetPositions. That places
 * the object at the end point, rotates it so its local +x points back to the start, and passes the
 * distance to SetLength, which lays the two line points along local +x. Trace switches to the
 * highlighted style and Update returns to the default style once a 0.2-second game-time wait ends.
 * Subclasses supply the styles and how the linker is released.
 */
using UnityEngine;

public abstract class LinkerBase<F, S> : BaseBehaviour where F : ILinkable where S : ILinkable
{
    #region FIELDS
    private bool isInTraceState;
    private Coroutine traceRoutine;

    /// <summary>
    /// One wait object is reused by every Trace call instead of being allocated each time.
    /// </summary>
    private WaitForGameSeconds delay = new WaitForGameSeconds();

    protected float length;
    public LineRenderer lineRenderer;
    #endregion
    #region PROPERTIES
    public F FirstNode { get; protected set; }
    public S SecondNode { get; protected set; }

    public Vector2 StartPos { get; private set; }
    public Vector2 EndPos { get; private set; }
    #endregion
    #region PUBLIC METHODS
    public abstract void SetStyle(LineStyle style);
    public abstract void Destroy();

    /// <summary>
    /// The color is applied after the style, so it overrides the style's own color.
    /// </summary>
    public void SetStyle(LineStyle style, Color overrideColor)
    {
        SetStyle(style);
        SetColor(overrideColor);
    }
    /// <summary>
    /// UpdatePositions reads both nodes' link positions, so neither node may be null here.
    /// </summary>
    public virtual void Init(F nodeOne, S nodeTwo)
    {
        FirstNode = nodeOne;
        SecondNode = nodeTwo;

        // The layer is set on every init, so pooled linkers reused from another layer are reset.
        gameObject.layer = Game.NOT_BUILDED_LAYER;
        UpdatePositions();
    }
    protected void SetColor(Color color)
    {
        lineRenderer.startColor = lineRenderer.endColor = color;
    }
    /// <summary>
    /// Update polls the wait each frame rather than yielding, so no coroutine is needed; a second
    /// Trace sets the wait again.
    /// </summary>
    public void Trace()
    {
        isInTraceState = true;
        delay.Update(0.2f);

        SetStyle(LineStyle.HIGHLIGHTED);
    }

    private void Update()
    {
        if (isInTraceState)
        {
            if (delay.keepWaiting) return;

            isInTraceState = false;
            SetStyle(LineStyle.DEFAULT);
        }
    }
    public bool ConnectedWith(ILinkable node)
    {
        return FirstNode.Equals(node) || SecondNode.Equals(node);
    }
    /// <summary>
    /// True when the two linkers share at least one node in any end position, e.g. A–B and B–C.
    /// </summary>
    public static bool SameNodeLinkers(LinkerBase<F,S> first, LinkerBase<F, S> second)
    {
        return first.FirstNode.Equals(second.FirstNode) 
            || first.FirstNode.Equals(second.SecondNode) 
            || first.SecondNode.Equals(second.FirstNode) 
            || first.SecondNode.Equals(second.SecondNode);
    }
    #endregion

    #region PRIVATE METHODS
    public virtual void UpdatePositions()
    {
        SetPositions(FirstNode.LinkPosition, SecondNode.LinkPosition);
    }
    /// <summary>
    /// The object sits at the end point and turns so local +x points back to the start. Example:
    /// start (0,0), end (1,0) gives angle 0, flipped to 180 because x &gt; 0, so +x points from
    /// (1,0) to (0,0); start (0,0), end (0,1) gives -90, turning +x to (0,-1).
    /// </summary>
    protected void SetPositions(Vector2 start, Vector2 end)
    {
        StartPos = start;
        EndPos = end;

        length = Vector2.Distance(start, end);
        SetLength(length);

        transform.position = end;
        // Rotation is skipped for near-zero lengths to avoid dividing by zero, and the previous
        // angle stays.
        if (length > 0.01f)
        {
            float angle = -Mathf.Asin((end - start).y / length) * Mathf.Rad2Deg;
            angle = ((end - start).x>0)? 180f - angle : angle;
            transform.localEulerAngles = new Vector3(0, 0, angle);
        }       
    }
    /// <summary>
    /// Subclasses override this to size extra parts to the same length.
    /// </summary>
    protected virtual void SetLength(float length)
    {
        lineRenderer.SetPosition(0, Vector3.zero);
        lineRenderer.SetPosition(1, length * Vector3.right);
    }
    #endregion
}
