using UnityEngine;

/// <summary>
/// Common base of every pooled or prefab-listed scene object. PoolId is the instance ID of the
/// prefab it was made from, which PoolManager uses as its stack key.
/// </summary>
public class BaseBehaviour : MonoBehaviour
{
    public int PoolId { get; set; }

    protected virtual void Awake()
    {
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }
}
