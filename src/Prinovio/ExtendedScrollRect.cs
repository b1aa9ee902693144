/*
 * Drag events reach the ScrollRect base only while Interactable is true, which is its starting
 * value; when it is false, begin, drag and end-drag do nothing.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Prinovio
{
    /// <summary>
    /// Scroll rect that ignores drags while it is not interactable.
    /// </summary>
    public class ExtendedScrollRect : ScrollRect
    {
        #region Properties
        /// <summary>
        /// OnScroll is not overridden, so wheel scrolling still moves the content while this is
        /// false.
        /// </summary>
        public bool Interactable { get; set; } = true;
        #endregion

        #region ScrollRect Class Members
        public override void OnBeginDrag(PointerEventData eventData)
        {
            if (Interactable)
                base.OnBeginDrag(eventData);
        }

        public override void OnDrag(PointerEventData eventData)
        {
            if (Interactable)
                base.OnDrag(eventData);
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            if (Interactable)
                base.OnEndDrag(eventData);
        }
        #endregion
    }
}
