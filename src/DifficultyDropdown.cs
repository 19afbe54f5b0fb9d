/*
 * A dropdown bound to the global difficulty. On enable it shows the current value, and each
 * selection writes the option index back as a DifficultyValue, so option order must match the enum
 * order. Clicks also raise a serialized event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DifficultyDropdown : Dropdown
{
    [SerializeField]
    private UnityEngine.Events.UnityEvent onPointerClick;

    protected override void Awake()
    {
        base.Awake();
        onValueChanged.AddListener(SetDifficulty);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        value = (int)Difficulty.DifficultyValue;
    }

    private void SetDifficulty(int i)
    {
        Difficulty.DifficultyValue = (DifficultyValue)i;
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);

        if (onPointerClick == null)
            return;

        onPointerClick.Invoke();
    }
}
