/*
 * A two-state toggle that starts true, swaps the image between two sprites and reports each change
 * through onValueChanged.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ButtonToggle : MonoBehaviour
{
    [SerializeField]
    private Image targetImage;

    [SerializeField]
    private Sprite spriteOn;

    [SerializeField]
    private Sprite spriteOff;

    public Action<bool> onValueChanged;

    private bool m_value = true;

    public bool Value {
        get {
            return m_value;
        }
        set {
            // Assigning the current value does nothing, so the sprite is first applied only on the
            // first real change.
            if (m_value != value) {
                m_value = value;

                targetImage.sprite = m_value ? spriteOn : spriteOff;
                targetImage.SetNativeSize();

                if(onValueChanged != null)
                    onValueChanged(m_value);
            }
        }
    }

    public void Switch()
    {
        Value = !Value;
    }
}
