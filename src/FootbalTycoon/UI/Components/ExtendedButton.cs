/*
 * Extends the UI button with six named pointer events that can be switched on or off one by one.
 * Each pointer override runs the base button behaviour and then fires the matching event,
 * data-carrying listeners first and parameterless ones second. This happens only while the button
 * is interactable and that event is enabled. LongPress is mapped here, but no override in this
 * class fires it.
 */
using System.Collections.Generic;
using FootbalTycoon.UI.Components;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Components {
    public class ExtendedButton : Button {
        
        public readonly PointerEvent PointerClick = new PointerEvent();
        public readonly PointerEvent PointerUp = new PointerEvent();
        public readonly PointerEvent PointerDown = new PointerEvent();
        public readonly PointerEvent PointerEnter = new PointerEvent();
        public readonly PointerEvent PointerExit = new PointerEvent();
        public readonly PointerEvent LongPress = new PointerEvent();

        /// <summary>
        /// Lets SetEnabledEvents and TryToInvokeEvent look up the event for a type; it is filled
        /// once in the constructor.
        /// </summary>
        private readonly Dictionary<ButtonEventType, PointerEvent> _eventMap = new Dictionary<ButtonEventType, PointerEvent>();

        public ExtendedButton() {
            _eventMap.Add(ButtonEventType.Click, PointerClick);
            _eventMap.Add(ButtonEventType.Up, PointerUp);
            _eventMap.Add(ButtonEventType.Down, PointerDown);
            _eventMap.Add(ButtonEventType.Enter, PointerEnter);
            _eventMap.Add(ButtonEventType.Exit, PointerExit);
            _eventMap.Add(ButtonEventType.LongPress, LongPress);
        }

        /// <summary>
        /// A type not added in the constructor throws KeyNotFoundException.
        /// </summary>
        public void SetEnabledEvents(bool isEnabled, params ButtonEventType[] targetType) {
            foreach (ButtonEventType type in targetType) {
                _eventMap[type].SetEnabled(isEnabled);
            }
        }

        public override void OnPointerClick(PointerEventData eventData) {
            base.OnPointerClick(eventData);
            TryToInvokeEvent(ButtonEventType.Click, eventData);
        }

        public override void OnPointerExit(PointerEventData eventData) {
            base.OnPointerExit(eventData);
            TryToInvokeEvent(ButtonEventType.Exit, eventData);
        }

        public override void OnPointerEnter(PointerEventData eventData) {
            base.OnPointerEnter(eventData);
            TryToInvokeEvent(ButtonEventType.Enter, eventData);
        }
        
        public override void OnPointerUp(PointerEventData eventData) {
            base.OnPointerUp(eventData);
            TryToInvokeEvent(ButtonEventType.Up, eventData);
        }
        
        public override void OnPointerDown(PointerEventData eventData) {
            base.OnPointerDown(eventData);
            TryToInvokeEvent(ButtonEventType.Down, eventData);
        }
        
        /// <summary>
        /// By this point the base handler has already run, even when the event is suppressed.
        /// </summary>
        private void TryToInvokeEvent(ButtonEventType eventType, PointerEventData eventData) {
           PointerEvent pointerEvent = _eventMap[eventType];
           if (!IsInteractable() || !pointerEvent.Enabled) {
               return;
           }
                    
           pointerEvent.Invoke(eventData);
           pointerEvent.Invoke();
        }
    }
}
