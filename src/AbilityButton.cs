/*
 * A UI button for one ability. Init records the ability type and icon and subscribes UpdateView to
 * a cooldown event that reports every ability, so UpdateView filters by type. Pointer down raises
 * the input drag threshold and pointer up restores the default. A click, or a drag that begins
 * while no world object is being dragged, goes through TryCreatePhantom: it asks the abilities
 * system for a phantom when the button is interactable and otherwise plays the disabled sound.
 * Dispose resets the view and removes the subscription.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AbilityButton : BaseBehaviour, IPointerDownHandler, IDragHandler, IPointerClickHandler, IPointerUpHandler
{
    [SerializeField]
    private Color normalColor;
    [SerializeField]
    private Color disabledColor;

    [SerializeField]
    private Text counter;
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Image progressImage;
    [SerializeField]
    private PlayableClip enabledSound;
    [SerializeField]
    private PlayableClip disabledSound;

    [SerializeField]
    private Vector2 touchOffset;

    private AbilityType abilityType;

    private bool isInteractable = true;

    private const int DRAG_THRESHOLD = 50;

    public void Init(AbilityData abilityData)
    {
        abilityType = abilityData.type;
        icon.sprite = abilityData.icon;

        // Every button listens to the same event, and each one keeps only the updates for its own
        // ability type.
        Game.Instance.abilities.onCooldownChanged += UpdateView;
    }

    public void Dispose()
    {
        SetInteractable(false);
        progressImage.fillAmount = 0.0f;
        counter.text = string.Empty;

        // Game.Instance may be null here, so the unsubscribe is guarded; the view reset above runs
        // either way.
        if (Game.Instance != null)
            Game.Instance.abilities.onCooldownChanged -= UpdateView;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // The threshold is raised to 50 while the button is pressed, and OnPointerUp puts back the
        // default.
        InputsManager.DragThreshold = DRAG_THRESHOLD;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        InputsManager.UseDefaultDragThreshold();
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Drag events keep arriving during a drag, and they are ignored while the world dragging
        // controls are active.
        if (WorldInputsManager.Instance.IsObjectDraggingControls)
            return;

        TryCreatePhantom();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        TryCreatePhantom();
    }

    private void TryCreatePhantom()
    {
        if (isInteractable)
        {
            Game.Instance.abilities.CreatePhantom(abilityType, touchOffset);
            enabledSound.Play();
        }
        else
        {
            disabledSound.Play();
        }
    }

    public void UpdateView(AbilityCooldown cooldown)
    {
        if (cooldown.AbilityType == abilityType)
        {
            // FloorToInt shows whole seconds, so 3.7 seconds left displays as 3.
            counter.text = Mathf.FloorToInt(cooldown.RemainingTime).ToString();
            // The fill grows as the cooldown runs down: with Duration 10 and RemainingTime 4 the
            // fill is 1 - 0.4 = 0.6.
            progressImage.fillAmount = 1.0f - cooldown.RemainingTime / cooldown.Duration;
            SetInteractable(cooldown.IsReady);
        }
    }

    public void SetInteractable(bool interactable)
    {
        // The countdown text shows only while the ability is unavailable.
        counter.gameObject.SetActive(!interactable);
        icon.color = interactable ? normalColor : disabledColor;

        isInteractable = interactable;
    }
}
