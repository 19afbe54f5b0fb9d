/*
 * Turns single-finger touches on the world into clicks, selections and drags. At touch begin it
 * picks the object under the finger from the draggable layer while object-dragging controls are
 * on, or from the clickable layer otherwise, and drags it if it is draggable. At release it
 * finishes or cancels the drag, or treats a touch that stayed within the pick radius as a click.
 */
using System;
using UnityEngine;

public class WorldInputsManager : MonoSingletone<WorldInputsManager>
{
	public LayerMask clickableObjects;
	public LayerMask draggableObjects;
	public Action<bool> onDraggingControlsEnabled;
	public Action<IClickableWorldObject> onWorldClick;
	[HideInInspector] public bool isDragOverWorldObject;

	[SerializeField] private CameraControls cameraControls;
	
	private IClickableWorldObject m_clickedObject;
	private IDraggableWorldObject m_dragObject;
	private const byte CLICK_DEPTH = 5;
	private const float BASE_OVERLAP = 0.2f;
	private Vector2 objectClickDelta;

	/// <summary>
	/// The pick radius grows with zoom; for example, zoom 5 gives 0.2 * 5 = 1 world unit, and the
	/// same radius caps how far a touch may move and still count as a click.
	/// </summary>
	public float OverlapRadius { get { return BASE_OVERLAP * cameraControls.Zoom; } }
	public bool IsObjectDraggingControls
	{
		get { return m_isObjectDraggingControls; }
		private set
		{
			if (m_isObjectDraggingControls != value)
			{
				m_isObjectDraggingControls = value;
				if (onDraggingControlsEnabled != null)
					onDraggingControlsEnabled(value);
			}
		}
	}
	
	/// <summary>
	/// A non-null value deselects the clicked object and calls OnWorldDragBegin; every assignment
	/// locks camera panning exactly while a drag object is set.
	/// </summary>
	private IDraggableWorldObject DragObject
	{
		get { return m_dragObject; }
		set
		{
			m_dragObject = value;
			if (m_dragObject != null)
			{
				ClickedObject = null;
				m_dragObject.OnWorldDragBegin();
			}
			cameraControls.lockPaning = m_dragObject != null;
		}
	}

	private IClickableWorldObject pointerDownObject;
	private bool m_isObjectDraggingControls;

	private Collider2D[] clickData = new Collider2D[CLICK_DEPTH];

	public Vector2 ScreenToWorldPoint(Vector2 screenPos)
	{
		return cameraControls.mainCamera.ScreenToWorldPoint(screenPos);
	}	

	/// <summary>
	/// The old object is deselected only when the value changes, yet OnWorldSelect runs on every
	/// assignment of a selectable object, including the same one again.
	/// </summary>
	public IClickableWorldObject ClickedObject
	{
		get { return m_clickedObject; }
		set
		{
			if (m_clickedObject != value)
			{
				if (m_clickedObject is ISelectableWorldObject)
					(m_clickedObject as ISelectableWorldObject).OnWorldDeselect();
			}
			if (value is ISelectableWorldObject)
				(value as ISelectableWorldObject).OnWorldSelect();
			m_clickedObject = value;
		}
	}

	public void EnableObjectDraggingControls(IDraggableWorldObject dragObj)
	{
		EnableObjectDraggingControls(dragObj, Vector2.zero);
	}

	/// <summary>
	/// dragObj must be non-null because it is dereferenced right away; the object jumps at once to
	/// the press position plus the offset.
	/// </summary>
	public void EnableObjectDraggingControls(IDraggableWorldObject dragObj, Vector2 offset)
	{
		IsObjectDraggingControls = true;
		DragObject = dragObj;
		objectClickDelta = offset;
		DragObject.SetWorldPosition(cameraControls.CurrentPressWorldPosition + objectClickDelta);
		isDragInitialisation = true;
	}
	
	private void ProcessWorldPointerClick(Vector2 pointerWorldPos)
	{
		IClickableWorldObject obj = OverlapWorldObject(pointerWorldPos, clickableObjects);

		if (onWorldClick != null)
			onWorldClick(obj);

		// A click counts only when the touch is released over the same object that was pressed at
		// touch begin; otherwise the selection is cleared.
		if (obj != null && obj == pointerDownObject)
		{
			objectClickDelta = obj.WorldPosition - pointerWorldPos;
			obj.OnWorldClick();
		}
		else
		{
			ClickedObject = null;
		}
	}

	private IClickableWorldObject OverlapWorldObject(Vector2 worldPos, LayerMask mask)
	{
		// This also zeroes objectClickDelta, so a drag begun by a touch keeps the object exactly
		// under the finger.
		ClearClickData();
		IClickableWorldObject obj = OverlapWorldObjectPhysics(worldPos, mask);
		if (obj == null)
			obj = OverlapWorldObjectArea(worldPos, mask);
		return obj;
	}

	private IClickableWorldObject OverlapWorldObjectPhysics(Vector2 worldPos, LayerMask mask)
	{
		// Only CLICK_DEPTH (5) hits fit in the buffer, and the first one whose collider has an
		// IClickableWorldObject wins.
		Physics2D.OverlapCircleNonAlloc(worldPos, OverlapRadius, clickData, mask);
		IClickableWorldObject obj = null;
		for(int i = 0; i < clickData.Length; i++)
		{
			if (clickData[i] != null)
			{
				obj = clickData[i].GetComponent<IClickableWorldObject>();
				if (obj != null)
					return obj;
			}
		}
		return null;
	}

	private IClickableWorldObject OverlapWorldObjectArea(Vector2 worldPos, LayerMask mask)
	{
		IClickableWorldObject obj = null;
		AreaBase2D area = AreaBase2D.OverlapArea(worldPos, OverlapRadius);
		if (area != null)
			obj = area.GetComponent<IClickableWorldObject>();
		return obj;
	}

	/// <summary>
	/// The non-allocating overlap fills only as many slots as it finds, so stale colliders from the
	/// previous query must be cleared first.
	/// </summary>
	private void ClearClickData()
	{
		objectClickDelta = Vector2.zero;
		for (int i = 0; i < clickData.Length; i++)
			clickData[i] = null;
	}

	private bool isDragInitialisation;
	private Vector2 clickStartPos;

	public void DisableObjectDraggingControls()
	{
		IsObjectDraggingControls = false;
		DragObject = null;
	}

	public void CancelDrag()
	{
		var drag = DragObject;
		if (drag != null)
			drag.OnWorldDragCancel();
		
		DisableObjectDraggingControls();
	}

	/// <summary>
	/// This acts only while exactly one touch is active; with more touches, neither dragging nor
	/// release is handled.
	/// </summary>
	private void LateUpdate()
	{
		if (Input.touchCount > 0)
		{
			var touch = Input.GetTouch(0);
			if (Input.touchCount == 1)
			{
				if (touch.phase == TouchPhase.Began)
				{
					clickStartPos = Input.mousePosition;
					// When the touch begins over UI, no object is recorded and any current drag
					// object is left as it is.
					if (UIController.Instance.IsPointerOverUI)
					{
						pointerDownObject = null;
					}
					else
					{
						LayerMask layer = IsObjectDraggingControls ? draggableObjects : clickableObjects;
						pointerDownObject = OverlapWorldObject(cameraControls.CurrentPressWorldPosition, layer);
						IDraggableWorldObject drag = pointerDownObject as IDraggableWorldObject;
						if (drag != null && drag.IsDraggable)
							DragObject = drag;
						else
							DragObject = null;
					}
				}
				
				
				if (DragObject != null)
				{
					DragObject.SetWorldPosition(cameraControls.CurrentPressWorldPosition + objectClickDelta);
					DragObject.OnWorldDrag();
				}

				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					// World distance from the touch start to the current press; beyond
					// OverlapRadius, the touch has moved and is not a click.
					float clickDelta = Vector2.Distance(
						cameraControls.CurrentPressWorldPosition, 
						cameraControls.mainCamera.ScreenToWorldPoint(clickStartPos));

					if (DragObject == null)
					{
						// A touch that the system cancelled is no click.
						if (touch.phase == TouchPhase.Canceled || UIController.Instance.IsPointerOverUI || clickDelta > OverlapRadius)
						{
							ClickedObject = null;
						}
						else
						{
							ProcessWorldPointerClick(cameraControls.CurrentPressWorldPosition);
						}
					}
					else if (touch.phase == TouchPhase.Canceled)
					{
						// Cancelling also switches off object-dragging controls, whereas a normal
						// finish below leaves them on.
						CancelDrag();
					}
					else
					{
						DragObject.OnWorldDragFinish();
						DragObject = null;
					}
				}
			}
		}
	}
}
