/*
 * Contracts that world objects implement to be clicked, dragged, selected or linked;
 * WorldInputsManager drives the click, drag and selection calls.
 */
using UnityEngine;

public interface IClickableWorldObject
{
	void OnWorldClick();
	Vector2 WorldPosition { get; }
}

public interface IDraggableWorldObject
{
	bool IsDraggable { get; }
	void SetWorldPosition(Vector3 worldPosition);
	void OnWorldDragBegin();
	void OnWorldDrag();
	void OnWorldDragFinish();
	void OnWorldDragCancel();
}

public interface ILinkable
{
	Vector3 LinkPosition { get; }
}

public interface ISelectableWorldObject
{
	void OnWorldSelect();
	void OnWorldDeselect();
}
