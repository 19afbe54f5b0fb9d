/*
 * A buy button for one space object type. Init reads the type and the level 1 mineral price, fills
 * in the label, price and icon, and follows mineral changes to dim the button when the object is
 * unaffordable; Dispose stops following them. A click, the hot key, and a drag begun while no
 * object is dragged each call CreateAndDragObject. It only checks the minerals and does not spend
 * them. If they suffice it creates a level 1 object, hands it to world dragging when it is
 * draggable, and starts link updates for nodes. Clicks and hot key uses also report through
 * onUsedWithHotKey.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class CreateSpaceObjectButton : BaseBehaviour, IPointerDownHandler, IDragHandler, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
{
    public Action<bool> onUsedWithHotKey;
    public NumericHotKey hotkey;

    [SerializeField]
    private UIMultiGraphics rootGraphics;
    [SerializeField]
    private Color normalColor;
    [SerializeField]
    private Color hoverColor;
    [SerializeField]
    private UITextLocalization nameLabel;
    [SerializeField]
    private Text price;
    [SerializeField]
    private Image smallIcon;
    [SerializeField]
    private PlayableClip succesSound;
    [SerializeField]
    private PlayableClip failSound;

    [SerializeField]
    private Vector2 touchOffset;

    private SpaceObjectType createdObjectType;
    private int objectPrice;

    private const int DRAG_THRESHOLD = 50;

    public void Init(ObjectData objData)
    {
        createdObjectType = objData.objectType;
        // The price shown and checked is that of level 1, the same level passed to
        // CreateObjectByType below.
        objectPrice = objData.GetLevelData(1).mineralsRequired;
        price.text = objectPrice.ToString();
        nameLabel.Key = objData.nameKey;
        smallIcon.sprite = objData.smallIcon;
        smallIcon.SetNativeSize();


        // Sets the starting alpha from the current count before subscribing to later changes.
        UpdateAvailableState(ResourceType.MINERAL, Game.Instance.resources.Count(ResourceType.MINERAL));
        Game.Instance.resources.onChange += UpdateAvailableState;
    }

    public void Dispose()
    {
        if (Game.Instance != null)
            Game.Instance.resources.onChange -= UpdateAvailableState;
    }

    private void UpdateAvailableState(ResourceType resType, int count)
    {
        if (resType == ResourceType.MINERAL)
        {
            // Half alpha marks an unaffordable object: price 50 with 40 minerals gives 0.5. The
            // button still reacts, and then plays the fail sound.
            rootGraphics.Alpha = (count >= objectPrice) ? 1.0f : 0.5f;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // The drag threshold is raised to 50 while the button is pressed, and OnPointerUp restores
        // the default.
        InputsManager.DragThreshold = DRAG_THRESHOLD;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        InputsManager.UseDefaultDragThreshold();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (WorldInputsManager.Instance.IsObjectDraggingControls)
            return;

        CreateAndDragObject();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // onUsedWithHotKey is called without a null check, so a listener must be attached before
        // the button is clicked or its hot key is used.
        onUsedWithHotKey(false);
        CreateAndDragObject();
    }

    public void OnHotKeyUsed()
    {
        onUsedWithHotKey(true);
        CreateAndDragObject();
    }

    private void CreateAndDragObject()
    {
        if (Game.Instance.resources.Have(ResourceType.MINERAL, objectPrice)) {
            SpaceObjectBehaviour spaceObject = ObjectsData.Instance.CreateObjectByType(createdObjectType, 1);

            if (spaceObject != null)
            {
                IDraggableWorldObject draggedObject = spaceObject as IDraggableWorldObject;
                if (draggedObject != null)
                {
                    // touchOffset goes to the dragging controls along with the object.
                    WorldInputsManager.Instance.EnableObjectDraggingControls(draggedObject, touchOffset);
                }

                NodeBehaviour node = spaceObject as NodeBehaviour;
                if (node != null)
                {
                    // A node also starts updating its pre-build links while it is being placed.
                    node.StartUpdatePrebuldLinks();
                }
            }
            // The success sound plays whenever minerals suffice, even if CreateObjectByType
            // returned null.
            succesSound.Play();
        }
        else
        {
            failSound.Play();
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        rootGraphics.Color = hoverColor;
        // The alpha is refreshed from the current mineral count along with the hover colour.
        UpdateAvailableState(ResourceType.MINERAL, Game.Instance.resources.Count(ResourceType.MINERAL));
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        rootGraphics.Color = normalColor;
        UpdateAvailableState(ResourceType.MINERAL, Game.Instance.resources.Count(ResourceType.MINERAL));
    }
}
