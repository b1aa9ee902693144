/*
 * Pair of multicast listener lists, one taking PointerEventData and one taking nothing, plus an
 * enabled flag. Callers such as ExtendedButton check the flag; Invoke itself ignores it.
 */
using System;
using System.Linq;
using UnityEngine.EventSystems;

namespace FootbalTycoon.UI.Components {
    public sealed  class PointerEvent { 
        private Action<PointerEventData> _pointerEvent; 
        private Action _pointerEventDataLess;

        private bool _enabled = true;

        public PointerEvent() {
            // Starting with no-op delegates keeps both lists non-null, so Invoke and
            // RemoveListener can call GetInvocationList before any listener is added.
            ResetEvent();
        }

        public bool Enabled => _enabled;

        public void SetEnabled(bool isEnabled) {
            _enabled = isEnabled;
        }
        
        public void Invoke(PointerEventData eventData) { 
            // Calls listeners one by one in subscription order; an exception stops the remaining
            // ones.
            foreach (Delegate del in _pointerEvent.GetInvocationList()) {
                var action = (Action<PointerEventData>) del; 
                action(eventData);
            }
        }
        
        public void Invoke() { 

            foreach (Delegate del in _pointerEventDataLess.GetInvocationList()) {
                var action = (Action) del; 
                action();
            }
        }

        public void AddListener(Action<PointerEventData> action) { 
            _pointerEvent += action; 
        }
        
        public void AddListener(Action action) { 
            _pointerEventDataLess += action; 
        }

        public void RemoveListener(Action<PointerEventData> action) {
            // Removes a matching subscription if one is present; a listener that was never added
            // leaves the list unchanged.
            Action<PointerEventData> existing = _pointerEvent.GetInvocationList().FirstOrDefault(a => a == (Delegate)action) as Action<PointerEventData>;
            if (existing != null) {
                _pointerEvent -= existing;
            }
        }
        
        public void RemoveListener(Action action) {
            Action existing = _pointerEventDataLess.GetInvocationList().FirstOrDefault(a => a == (Delegate)action) as Action;
            if (existing != null) {
                _pointerEventDataLess -= existing;
            }
        }

        /// <summary>
        /// Swaps in fresh no-op delegates rather than null.
        /// </summary>
        public void RemoveAllListeners() {
            ResetEvent();
        }
        
        private void ResetEvent() {
            _pointerEvent = a => { };
            _pointerEventDataLess = () => { };
        }
    } 
}
