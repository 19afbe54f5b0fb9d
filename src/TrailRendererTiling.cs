using UnityEngine;

/// <summary>
/// Wraps a missile's trail: fades it through Alpha and clears it when the missile is reused.
/// </summary>
public class TrailRendererTiling : MonoBehaviour
{
    [SerializeField]
    private TrailRenderer trail;

    public float Alpha
    {
        set
        {
            var start = trail.startColor;
            var end = trail.endColor;
            start.a = end.a = value;
            trail.startColor = start;
            trail.endColor = end;
        }
    }

    public void Clear()
    {
        trail.Clear();
    }
}
