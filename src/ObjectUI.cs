/*
 * Places a UI element at a world position, either once from a fixed point or from a target
 * transform that AlignToTarget can follow again later.
 */
using UnityEngine;

public class ObjectUI : BaseBehaviour
{
	protected Transform target;

	public void Init(Transform targObj)
	{
		target = targObj;
		AlignToTarget();
	}

	public void Init(Vector3 position)
	{
		transform.position = position;
	}

	protected void AlignToTarget()
	{
		if (target != null)
		{
			transform.position = target.position;
		}
	}
}
