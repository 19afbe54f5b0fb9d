// Stand-in for the Unity engine: UI components. They keep their values and raise their events;
// nothing is drawn. A dropdown opens a list of items that can be clicked by name.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        public Material material = new Material();

        public virtual Color color { get => m_Color; set => m_Color = value; }
        /// <summary>
        /// Returns the material field as it is, unlike Unity, which passes the material through the
        /// object's material modifiers, such as masks.
        /// </summary>
        public virtual Material materialForRendering => material;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which resizes the rect to the sprite's native
        /// pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = string.Empty;

        public virtual string text { get => m_Text; set => m_Text = value ?? string.Empty; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>
        /// Ignores eventData, unlike Unity, which reacts only to a left-button click.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] private bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }

        /// <summary>
        /// Like Button here, any click toggles, unlike Unity, which toggles only on a left-button
        /// click.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable) isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        [SerializeField] private float m_Value;
        public float minValue = 0f, maxValue = 1f;
        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get => m_Value;
            set
            {
                var v = Mathf.Clamp(value, minValue, maxValue);
                if (m_Value == v) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Dropdown : Selectable, IPointerClickHandler
    {
        [Serializable] public class DropdownEvent : UnityEvent<int> { }

        [Serializable]
        public class OptionData
        {
            public string text;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }

        public const string LIST_NAME = "Dropdown List";

        [SerializeField] private int m_Value;
        public Text captionText;
        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();

        public int value
        {
            get => m_Value;
            set
            {
                if (value == m_Value || options.Count == 0) return;
                m_Value = Mathf.Clamp(value, 0, options.Count - 1);
                RefreshShownValue();
                onValueChanged.Invoke(m_Value);
            }
        }

        /// <summary>Shows the chosen option's text in the caption.</summary>
        public void RefreshShownValue()
        {
            if (captionText != null && m_Value < options.Count) captionText.text = options[m_Value].text;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RefreshShownValue();
        }

        /// <summary>Opens the list: one child object a option, named "Item i: text".</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || !interactable || transform.Find(LIST_NAME) != null) return;
            var list = new GameObject(LIST_NAME);
            list.transform.SetParent(transform, false);
            for (int i = 0; i < options.Count; i++)
            {
                var item = new GameObject("Item " + i + ": " + options[i].text);
                item.transform.SetParent(list.transform, false);
                item.AddComponent<Text>().text = options[i].text;
                var choice = item.AddComponent<DropdownItem>();
                choice.dropdown = this;
                choice.index = i;
            }
        }

        private class DropdownItem : MonoBehaviour, IPointerClickHandler
        {
            public Dropdown dropdown;
            public int index;

            public void OnPointerClick(PointerEventData eventData)
            {
                Destroy(transform.parent.gameObject);
                dropdown.value = index;
            }
        }
    }

    public class GridLayoutGroup : UIBehaviour
    {
        public Vector2 spacing;
        public Vector2 cellSize = new Vector2(100, 100);
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which queues the rect's layout to be rebuilt.
        /// </summary>
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }
}
