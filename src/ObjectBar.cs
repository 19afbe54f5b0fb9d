using UnityEngine;

/// <summary>
/// World-space bar over an object, filled by a value from 0 to 1; it follows its target.
/// </summary>
public class ObjectBar : AbstractObjectBar
{
    [SerializeField]
    private SpriteRenderer fill;

    public override void UpdateBar(float val)
    {
        fill.transform.localScale = new Vector3(val, 1, 1);
    }

    private void LateUpdate()
    {
        AlignToTarget();
    }
}
