/*
 * Positions and sizes pooled circle objects taken from prefabs. Init moves the circle, scales it
 * uniformly by the radius and sets the tiled texture scale to tile times radius, so tile 4 and
 * radius 3 give a scale of 12. CreateCircle<T> returns a pooled instance that the caller later
 * pushes back to the pool, or null when no prefab of T exists. DrawCircle shows a base Circle and
 * returns it to the pool at the end of the same frame.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class Circle : BaseBehaviour
{
    #region FIELDS
    public LineRenderer lineRenderer;
    [SerializeField] protected float tile;
    [SerializeField]
    private TiledRenderer tileRenderer;
    #endregion

    public void Init(float radius, Vector3 position)
    {
        transform.position = position;
        transform.localScale = Vector3.one * radius;

        tileRenderer.Scale = tile * radius;
    }

    public static void DrawCircle(float radius, Vector3 position)
    {
        Circle circle = PoolManager.GetFromPool(MonoSingletone<PrefabsFactory>.Instance.GetPrefab<Circle>());
        circle.Init(radius, position);
        circle.StartCoroutine(DrawCircleCoroutine(circle));
    }
    public static T CreateCircle<T>(float radius, Vector3 position) where T:Circle
    {
        T prefab = MonoSingletone<PrefabsFactory>.Instance.GetPrefab<T>();

        if (prefab != null)
        {
            var circle = PoolManager.GetFromPool(prefab);
            circle.Init(radius, position);

            return circle;
        }
        else return null;
    }
    private static IEnumerator DrawCircleCoroutine(Circle circle)
    {
        yield return new WaitForEndOfFrame();
        PoolManager.PushToPool(circle);
    }
   
}
