/*
 * Draws the link from a Miner to a ResourcePoint and plays a mining animation. UpdatePositions
 * starts the line at the miner's edge and ends it on the resource point. PlayMineAnimation shows a
 * randomly rotated mineral object and starts the Update animation. Update fades the line from
 * resourcesColor to transparent and moves the mineral from line point 0 to point 1, then hides the
 * mineral.
 */
using UnityEngine;

public class ResourceLinker : TexturedLinker<Miner, ResourcePoint>
{
    #region Fields
    [SerializeField]
    private GameObject mineralObject;

    [SerializeField]
    private Texture2D dottedTexture;
    [SerializeField]
    private Texture2D defaultTexture;

    private bool isInAnimationState;
    private float animationProgress;
    #endregion

    #region PUBLIC METHODS
    public override void SetStyle(LineStyle style)
    {
        // DEFAULT, HIGHLIGHTED and ACTIVE look the same; FORBIDDEN and DOTTED share the dotted
        // texture scaled by tile times length and differ only in color.
        switch (style)
        {
            case LineStyle.DEFAULT:
            case LineStyle.HIGHLIGHTED:
            case LineStyle.ACTIVE:
                SetTexture(defaultTexture);
                SetColor(Constants.Colors.resourcesColor);
                lineRenderer.startWidth = lineRenderer.endWidth = .1f;
                break;
            case LineStyle.FORBIDDEN:              
                SetColor(Constants.Colors.redColor);
                lineRenderer.startWidth = lineRenderer.endWidth = .07f;
                SetTexture(dottedTexture, tile * length);
                break;
            // INACTIVE only makes the line transparent, keeping its texture and width.
            case LineStyle.INACTIVE:    
                SetColor(Constants.Colors.emptyColor);
                break;
            case LineStyle.DOTTED:
                SetColor(Constants.Colors.resourcesColor);
                lineRenderer.startWidth = lineRenderer.endWidth = .07f;
                SetTexture(dottedTexture, tile * length);
                break;
        }
    }
    public void PlayMineAnimation()
    {
        isInAnimationState = true;
        animationProgress = 0;
        // Update overwrites this style's color from the first animated frame on.
        SetStyle(LineStyle.HIGHLIGHTED);
        mineralObject.SetActive(true);
        mineralObject.transform.localEulerAngles = new Vector3(0, 0, Random.Range(0f, 360f));
    }
    #endregion

    #region Privates
    private void Update()
    {
        if (isInAnimationState)
        {
            if (animationProgress <= 1.0f)
            {

                SetColor(Color.Lerp(Constants.Colors.resourcesColor, Constants.Colors.emptyColor, animationProgress));
                mineralObject.transform.localPosition = Vector2.Lerp(lineRenderer.GetPosition(0), lineRenderer.GetPosition(1), animationProgress);
                // Progress grows by game delta time times the miner's localTimeScale, so at scale
                // 1 the animation lasts about one game second, and at scale 0 it stops.
                animationProgress += GameTime.DeltaTime * FirstNode.localTimeScale;
            }
            else
            {
                SetColor(Constants.Colors.emptyColor);
                mineralObject.SetActive(false);
                isInAnimationState = false;
            }
        }
    }
    /// <summary>
    /// Unlike NodeLinker, only the miner end is pulled in by Area.Size: a miner at (0,0) with size
    /// 1 and a resource at (5,0) give a line of length 4.
    /// </summary>
    public override void UpdatePositions()
    {
        Vector2 normalizedVector = (SecondNode.LinkPosition - FirstNode.LinkPosition).normalized;
        SetPositions(FirstNode.LinkPosition + normalizedVector * FirstNode.Area.Size, SecondNode.LinkPosition);
    }
    /// <summary>
    /// Resets the animation state and color so a pooled linker is reused without a half-finished
    /// fade.
    /// </summary>
    public override void Destroy()
    {
        FirstNode = null;
        SecondNode = null;

        isInAnimationState = false;
        SetColor(Constants.Colors.resourcesColor);
        mineralObject.SetActive(false);
        PoolManager.PushToPool(this);
    }
    #endregion

}
