/*
 * Input field that clears its text on every press; in LateUpdate it writes the field's text
 * straight to its Text component whenever the two differ, then reselects the field.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Components {
    public sealed class ExtendedInputField : InputField {
        public ExtendedInputField() {
        }
        
        public override void OnPointerDown(PointerEventData eventData) {
            base.OnPointerDown(eventData);
            text = string.Empty;
        }

        protected override void LateUpdate() {
            base.LateUpdate();
            // The text component is detached while it is written and restored right after.
            if (text != textComponent.text) {
                var tempText = text;
                Text tempTextComponent = textComponent;
                textComponent = null;
                tempTextComponent.text = tempText;
                textComponent = tempTextComponent;
                Select();
            }
        }
    }
}
