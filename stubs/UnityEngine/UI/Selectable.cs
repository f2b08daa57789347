// Stands in for Unity's selectable UI controls (Selectable, Button, Toggle, Slider, Scrollbar, InputField): values held and events raised (stand-in; see README).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        private Graphic m_TargetGraphic;

        public bool interactable { get; set; } = true;

        /// <summary>The target graphic as an Image; if none is set, the Image on this object (one is added, standing in for the scene's).</summary>
        public Image image
        {
            get
            {
                if (m_TargetGraphic == null)
                {
                    // Unity returns null when no target graphic is set; this stub adds an Image
                    // instead.
                    m_TargetGraphic = GetComponent<Image>() ?? gameObject.AddComponent<Image>();
                }
                return m_TargetGraphic as Image;
            }
            set => m_TargetGraphic = value;
        }

        public virtual bool IsInteractable() => interactable;
    }

    /// <summary>A click (OnPointerClick) on an active, interactable button invokes onClick.</summary>
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData != null && eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            if (IsActive() && IsInteractable())
            {
                onClick.Invoke();
            }
        }
    }

    /// <summary>A click flips isOn; a change of isOn invokes onValueChanged.</summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool m_IsOn;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }

        /// <summary>
        /// This stub flips isOn for any pointer button, unlike Unity's Toggle, which reacts only to
        /// the left button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
            {
                isOn = !isOn;
            }
        }
    }

    /// <summary>value is clamped to [minValue, maxValue] (rounded if wholeNumbers); a change invokes onValueChanged.</summary>
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float m_Value;
        private float m_MinValue;
        private float m_MaxValue = 1f;
        private bool m_WholeNumbers;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value, true); } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value, true); } }
        public bool wholeNumbers { get => m_WholeNumbers; set { m_WholeNumbers = value; Set(m_Value, true); } }

        public virtual float value
        {
            get => m_Value;
            set => Set(value, true);
        }

        public void SetValueWithoutNotify(float input) { Set(input, false); }

        private void Set(float input, bool sendCallback)
        {
            float lo = Math.Min(m_MinValue, m_MaxValue);
            float hi = Math.Max(m_MinValue, m_MaxValue);
            float v = input < lo ? lo : (input > hi ? hi : input);
            if (m_WholeNumbers)
            {
                v = (float)Math.Round(v);
            }
            if (m_Value == v)
            {
                return;
            }
            m_Value = v;
            if (sendCallback)
            {
                onValueChanged.Invoke(v);
            }
        }
    }

    /// <summary>value is clamped to [0, 1]; a change invokes onValueChanged.</summary>
    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float>
        {
        }

        private float m_Value;

        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
        /// <summary>
        /// This stub stores any size as given, unlike Unity, which clamps size to [0, 1].
        /// </summary>
        public float size { get; set; } = 0.2f;

        public float value
        {
            get => m_Value;
            set => Set(value, true);
        }

        public void SetValueWithoutNotify(float input) { Set(input, false); }

        private void Set(float input, bool sendCallback)
        {
            float v = input < 0f ? 0f : (input > 1f ? 1f : input);
            if (m_Value == v)
            {
                return;
            }
            m_Value = v;
            if (sendCallback)
            {
                onValueChanged.Invoke(v);
            }
        }
    }

    /// <summary>Holds its text; a change of text invokes onValueChanged. There is no keyboard, so onEndEdit fires only when invoked.</summary>
    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        private string m_Text = "";

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public int characterLimit { get; set; }

        public string text
        {
            get => m_Text;
            set
            {
                string v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit)
                {
                    v = v.Substring(0, characterLimit);
                }
                if (m_Text == v)
                {
                    return;
                }
                m_Text = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
