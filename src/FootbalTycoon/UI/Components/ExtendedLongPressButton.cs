/*
 * Button that fires LongPress once when the pointer is held for at least half a second, checked in
 * Update against the press start time. Releasing or leaving the button ends the press, and the
 * click that follows a long press is swallowed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace FootbalTycoon.UI.Components {
    public class ExtendedLongPressButton : ExtendedButton {
        private bool _isPointerDown = false;
        private bool _longPressTriggered = false;
        private float _timePressStarted; 
        private const float kDurationThreshold = 0.5f; 
        
        private PointerEventData _pressEventData;
        
        private float PressDuration => Time.time - _timePressStarted;
        
        private void Update() {
            // Pressed at Time.time 10.0, it fires on the first frame at or after 10.5; the
            // triggered flag stops repeats until the next press.
            if (!_isPointerDown || _longPressTriggered || PressDuration < kDurationThreshold) {
                return;
            }
            
            _longPressTriggered = true;
            LongPress.Invoke(_pressEventData);
            LongPress.Invoke();
        }

        public override void OnPointerClick(PointerEventData eventData) {
            if (_longPressTriggered) {
                return;
            }

            base.OnPointerClick(eventData);
        }

        public override void OnPointerExit(PointerEventData eventData) {
            base.OnPointerExit(eventData);
            _isPointerDown = false;
        }

        public override void OnPointerUp(PointerEventData eventData) {
            base.OnPointerUp(eventData);
            _isPointerDown = false;
        }

        public override void OnPointerDown(PointerEventData eventData) {
            base.OnPointerDown(eventData);
            // Cleared before the interactable and enabled checks, so every press allows clicks
            // again even when no long press is tracked.
            _longPressTriggered = false;
            if (!IsInteractable() || !LongPress.Enabled) {
                return;
            }

            _timePressStarted = Time.time;
            _isPointerDown = true;
            _pressEventData = eventData;
        }
    }
}
