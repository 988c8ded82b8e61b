// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): the
// graphics hold their colour and values, the selectables their state and events. Nothing is drawn;
// the host taps buttons and drags the touch pad by calling the events directly.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        /// <summary>
        /// Listeners can only be added here; Unity's UnityEvent also has RemoveListener and
        /// RemoveAllListeners.
        /// </summary>
        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta;
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        float fill = 1f;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class RawImage : Graphic
    {
        public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    /// <summary>
    /// Setting value clamps it and, when it changes, calls onValueChanged, as Unity's slider does.
    /// </summary>
    public class Slider : Selectable
    {
        public float minValue;
        public float maxValue = 1f;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        [SerializeField]
        float sliderValue;

        public float value
        {
            get { return sliderValue; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v != sliderValue)
                {
                    sliderValue = v;
                    onValueChanged.Invoke(v);
                }
            }
        }
    }

    public class Toggle : Selectable
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        [SerializeField]
        bool isToggleOn = true;

        public bool isOn
        {
            get { return isToggleOn; }
            set
            {
                if (value != isToggleOn)
                {
                    isToggleOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class Scrollbar : Selectable
    {
        float scrollValue;

        public float value
        {
            get { return scrollValue; }
            // Setting value only clamps it in this stub; Unity's Scrollbar also calls its
            // onValueChanged event when the value changes, and this class has none.
            set { scrollValue = Mathf.Clamp01(value); }
        }
    }
}
