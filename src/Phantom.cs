/*
 * A draggable placeholder that spawns a pooled area effect at its position on the map when
 * dropped. It then returns itself to the pool and runs the creation callback. Init must run first
 * to register the placeholder for world dragging. Cancelling a drag only returns it to the pool,
 * so nothing is created.
 */
using System;
using UnityEngine;

public class Phantom : BaseBehaviour, IDraggableWorldObject
{
	public AreaOfEffect creatingArea;
	private Action onAreaEffectCreated;

	public bool IsDraggable
	{
		get
		{
			return true;
		}
	}

	public void Init(Action onCreateCallback, Vector2 offset)
	{
		MonoSingletone<WorldInputsManager>.Instance.EnableObjectDraggingControls(this, offset);
		onAreaEffectCreated = onCreateCallback;
	}

	public void CreateArea()
	{
		var area = PoolManager.GetFromPool(creatingArea, MonoSingletone<Game>.Instance.map);
		area.transform.position = transform.position;
		PoolManager.PushToPool(this);

		if (onAreaEffectCreated != null)
			onAreaEffectCreated();
	}

	public void OnWorldDragFinish()
	{
		MonoSingletone<WorldInputsManager>.Instance.DisableObjectDraggingControls();
		CreateArea();
	}

	public void SetWorldPosition(Vector3 worldPosition)
	{
		transform.position = worldPosition;
	}

	public void OnWorldDrag()
	{
		
	}

	public void OnWorldDragBegin()
	{
		
	}

	public void OnWorldDragCancel()
	{
		PoolManager.PushToPool(this);
	}
}
