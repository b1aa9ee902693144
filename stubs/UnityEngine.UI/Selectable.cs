// Stand-in for UnityEngine.UI (com.unity.ugui): the controls Selectable, Button, Slider and InputField.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A control the pointer can use while it and every CanvasGroup above it are interactable.
    /// The pointer methods drive only visual transitions, which this screen does not draw.
    /// </summary>
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public bool interactable { get; set; } = true;

        public virtual bool IsInteractable()
        {
            if (!interactable)
                return false;
            for (var t = transform; t != null; t = t.parent)
            {
                foreach (var group in t.GetComponents<CanvasGroup>())
                {
                    if (!group.interactable)
                        return false;
                }
            }
            return true;
        }

        /// <summary>Keyboard focus; the console types into fields by path instead.</summary>
        public virtual void Select()
        {
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && IsInteractable())
                onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float _value;
        private float _minValue;
        private float _maxValue = 1;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float minValue
        {
            get { return _minValue; }
            set { _minValue = value; Set(_value); }
        }

        public float maxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; Set(_value); }
        }

        /// <summary>Kept within minValue..maxValue; a change is reported to onValueChanged.</summary>
        public virtual float value
        {
            get { return _value; }
            set { Set(value); }
        }

        private void Set(float input)
        {
            input = Mathf.Clamp(input, _minValue, _maxValue);
            if (_value == input)
                return;
            _value = input;
            onValueChanged.Invoke(input);
        }
    }

    public class InputField : Selectable
    {
        [SerializeField] private Text _textComponent;
        private string _text = string.Empty;

        /// <summary>The label that shows the text.</summary>
        public Text textComponent
        {
            get { return _textComponent; }
            set { _textComponent = value; }
        }

        public string text
        {
            get { return _text; }
            set
            {
                _text = value ?? string.Empty;
                if (textComponent != null)
                    textComponent.text = _text;
            }
        }

        /// <summary>Touch keyboard input arrives by the console's type command, not per frame.</summary>
        protected virtual void LateUpdate()
        {
        }
    }
}
