/*
 * Temporary parent that carries a ship through a warp effect. StartWarp reparents the ship under
 * it, and EndWarp gives the ship back to its old parent and returns the container to the pool.
 */
using UnityEngine;

public class WarpContainer : BaseBehaviour
{
	Transform oldParent;
	BaseSpaceshipBehaviour ship;

	protected override void OnDisable()
	{
		base.OnDisable();

		transform.localScale = Vector3.one;
		// A container disabled while still holding a ship destroys that ship along with it.
		if(ship != null)
			ship.DestroyImmediate();
        ship = null;
		oldParent = null;
	}

	public void StartWarp(BaseSpaceshipBehaviour ship)
	{
		this.ship = ship;
		transform.position = ship.transform.position;
		transform.rotation = ship.transform.rotation;
		oldParent = ship.transform.parent;
		ship.transform.SetParent(transform);

		//to stay on formation - герои должны идти с одной и той же скоростью
		HeavySpaceshipBehaviour heavy = ship as HeavySpaceshipBehaviour;
		if(heavy)
		{
			heavy.currentSpeed = heavy.speed;
		}
	}

	public void EndWarp()
	{
		Reset();
        PoolManager.PushToPool(this);
	}

	void Reset()
	{
		if(ship != null)
		{
			ship.transform.SetParent(oldParent);
            // SetParent keeps world scale by default, so the local scale is reset to one.
            ship.transform.localScale = Vector3.one;
			ship = null;
		}
		oldParent = null;
	}
}
