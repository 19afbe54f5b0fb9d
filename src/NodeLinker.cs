/*
 * Connects two nodes with a line whose trigger collider flags overlaps. Init places the line
 * between the nodes' edges and tests it against every existing link with CheckIntersections. After
 * that, physics contacts can only raise IsCollided, and leaving a contact re-runs the segment
 * test. IsCollided drives the color: collisionColor when true, highlightedColor otherwise. Destroy
 * drops the nodes and returns the linker to the pool.
 */
using UnityEngine;

public class NodeLinker : TexturedLinker<NodeBehaviour, NodeBehaviour>
{
    #region FIELDS
    [SerializeField]
    private Texture2D dottedTexture;
    [SerializeField]
    private Texture2D defaultTexture;

    [SerializeField]
    private Color defaultColor;
    [SerializeField]
    private Color highlightedColor;
    [SerializeField]
    private Color collisionColor;

    private bool m_isCollided;

    private const float COLLIDER_WIDTH = 0.1f;
    #endregion
    #region PROPERTIES

    public BoxCollider2D boxCollider;
    public new Rigidbody2D rigidbody;
    /// <summary>
    /// Each assignment recolors the line, even when the value does not change.
    /// </summary>
    public bool IsCollided
    {
        get { return m_isCollided; }
        protected set
        {
            m_isCollided = value;
            if (m_isCollided)
            {
                SetColor(collisionColor);
            }
            else
            {
                SetColor(highlightedColor);
            }
        }
    }   
    #endregion
    #region CONSTRUCTORS
    #endregion
    #region PUBLIC METHODS
    public override void Init(NodeBehaviour nodeOne, NodeBehaviour nodeTwo)
    {
        base.Init(nodeOne, nodeTwo);
        IsCollided = CheckIntersections();
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        // Once collided it stays so until exit; committed linkers and ability colliders never set
        // collision.
        if(IsCollided || gameObject.layer == Game.OBSTACLES_LAYER || other.gameObject.layer == Game.ABILITIES_LAYER){
            return;
        }

        // Touching either endpoint node is expected, since the line ends at their edges.
        if (other.gameObject == FirstNode.gameObject || other.gameObject== SecondNode.gameObject)
        {
            return;
        }

        // Another linker sharing a node meets this one near that node, so the contact does not
        // count as a collision.
        NodeLinker linker = other.GetComponent<NodeLinker>();
        if (linker != null && SameNodeLinkers(this, linker))
        {
            return; 
        }

        IsCollided = true;
    }
    private void OnTriggerExit2D()
    {
        if (gameObject.layer == Game.OBSTACLES_LAYER) {
            return;
        }
        
        IsCollided = CheckIntersections();
    }

    /// <summary>
    /// Scans every link of every map node, skipping this linker, and returns at the first segment
    /// crossing found by Extensions.IsLinePartsIntersected.
    /// </summary>
    private bool CheckIntersections()
    {
        NodeBehaviour node = null;
        for (int i = 0; i < Game.Instance.map.NodeStructures.Count; i++)
        {
            node = Game.Instance.map.NodeStructures[i];
            for (int j = 0; j < node.Links.Count; j++)
            {
                if (node.Links[j] == this) continue;
                if (Extensions.IsLinePartsIntersected(node.Links[j].StartPos, node.Links[j].EndPos, StartPos, EndPos))
                {                   
                    return true;
                }
            }
        }
        return false;
    }
    #endregion
    #region PRIVATE METHODS

    /// <summary>
    /// Both ends are pulled in along the line by each node's Area.Size: nodes at (0,0) and (10,0)
    /// with sizes 1 and 2 give start (1,0), end (8,0) and length 7. Coinciding nodes give a zero
    /// direction, so both ends stay on the nodes.
    /// </summary>
    public override void UpdatePositions()
    {
        Vector2 normalizedVector = (SecondNode.LinkPosition - FirstNode.LinkPosition).normalized;
        Vector2 startPos = FirstNode.LinkPosition + normalizedVector * FirstNode.Area.Size;
        Vector2 endPos = SecondNode.LinkPosition - normalizedVector * SecondNode.Area.Size;

        SetPositions(startPos, endPos);
    }
    /// <summary>
    /// The collider is centered halfway along local +x, so length 7 gives offset (3.5, 0) and size
    /// (7, 0.1), covering the drawn segment.
    /// </summary>
    protected override void SetLength(float length)
    {
        base.SetLength(length);
        boxCollider.offset = new Vector2(length / 2f, 0);
        boxCollider.size = new Vector2(length, COLLIDER_WIDTH);
    }
    /// <summary>
    /// Set and copy new styles for linenrenderer
    /// </summary>
    public override void SetStyle(LineStyle style)
    {
        // Styles other than these three, such as ACTIVE, leave the line unchanged.
        switch (style)
        {
            case LineStyle.DEFAULT:
                lineRenderer.startColor = lineRenderer.endColor = defaultColor;
                lineRenderer.startWidth = lineRenderer.endWidth = .05f;
                SetTexture(defaultTexture);
                break;
            case LineStyle.HIGHLIGHTED:
                lineRenderer.startColor = lineRenderer.endColor = highlightedColor;
                lineRenderer.startWidth = lineRenderer.endWidth = .05f;
                SetTexture(defaultTexture);
                break;
            // DOTTED keeps the current color and scales the texture by tile times length, so the
            // dots keep their spacing as the line grows.
            case LineStyle.DOTTED:
                lineRenderer.startWidth = lineRenderer.endWidth = .07f;
                SetTexture(dottedTexture, tile * length);
                break;
        }
    }
    /// <summary>
    /// Clearing the nodes before pooling keeps the pooled linker from holding on to them.
    /// </summary>
    public override void Destroy()
    {
        FirstNode = null;
        SecondNode = null;

        PoolManager.PushToPool(this);
    }
    #endregion
}
