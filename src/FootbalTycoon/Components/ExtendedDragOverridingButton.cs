using FootbalTycoon.UI.Components;
using UnityEngine.EventSystems;

namespace FootbalTycoon.Components {
    /// <summary>
    /// Implementing the drag handlers makes this button consume drag events so they do not reach a
    /// scrolling parent.
    /// </summary>
    public class ExtendedDragOverridingButton : ExtendedButton, IBeginDragHandler, IDragHandler, IEndDragHandler {
        public ExtendedDragOverridingButton() {
        }

        public void OnBeginDrag(PointerEventData eventData) {
            // Dragging is overridden by button.
        }
 
        public void OnDrag(PointerEventData eventData) {
            // Dragging is overridden by button.
        }
 
        public void OnEndDrag(PointerEventData eventData) {
            // Dragging is overridden by button.
        }
    }
}
