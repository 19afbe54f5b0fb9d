/*
 * Builds a circle outline in a LineRenderer once, in Awake, also in the editor. Redraw writes
 * vertsCount + 1 points so the last repeats the first and closes the loop. With vertsCount 10 each
 * step is 36 degrees, starting at (0, radius) and going clockwise; inverse stores the same points
 * in reverse index order.
 */
using UnityEngine;


[ExecuteInEditMode]
[RequireComponent(typeof(LineRenderer))]
public class CircleRenderer : MonoBehaviour
{
    #region Fields
    public bool inverse;

    private LineRenderer lineRenderer;
    public int vertsCount = 10;
    public float radius = 10f;
    public float thickness = 1f;
    #endregion

    #region Unity Methods
    private void Awake()
    {
        lineRenderer = GetComponent<LineRenderer>();
        Redraw();
    }
    #endregion
    #region Privates
    private void Redraw()
    {
        float angle = 2 * Mathf.PI / vertsCount;
        lineRenderer.positionCount = vertsCount + 1;

        for (int i = 0; i <= vertsCount; i++)
        {

            lineRenderer.SetPosition(inverse ? vertsCount - i : i,
                new Vector3(radius * Mathf.Sin(i * angle), radius * Mathf.Cos(i * angle)));
        }
        lineRenderer.startWidth = lineRenderer.endWidth = thickness;
    }   
    #endregion
}
