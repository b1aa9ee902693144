/*
 * A drop target that forwards pointer drop, enter and exit events to the BaseDragComponent on the
 * object where the press began, passing itself, so the drag side raises its own events. Each
 * handler returns early when this target is not interactable or there is no pressed object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Components
{
    public class BaseDropComponent : Selectable, IDropHandler
    {
        /// <summary>
        /// This class never reads it; it is public so code handed this component can reach it.
        /// </summary>
        public MonoBehaviour DockOwner;

        public virtual void OnDrop(PointerEventData data)
        {
            if (!IsInteractable())
                return;

            // pointerPress is the object where the press began, which is the dragged element.
            // Objects without a BaseDragComponent are ignored.
            var dropped = data.pointerPress;
            if (null == dropped)
                return;

            var dragComponent = dropped.GetComponent<BaseDragComponent>();
            if (null != dragComponent)
            {
                dragComponent.OnDrop(this);
            }
        }

        /// <seealso cref="UnityEngine.EventSystems.IPointerEnterHandler"/>
        public override void OnPointerEnter(PointerEventData eventData)
        {
            // The base call runs before the interactable check, so Selectable's highlight handling
            // still happens when the rest returns early.
            base.OnPointerEnter(eventData);
            if (!IsInteractable())
                return;

            var dropped = eventData.pointerPress;
            if (null == dropped)
                return;

            var dragComponent = dropped.GetComponent<BaseDragComponent>();
            if (null != dragComponent)
            {
                dragComponent.OnPointerEnter(this);
            }
        }

        /// <seealso cref="UnityEngine.EventSystems.IPointerExitHandler"/>
        public override void OnPointerExit(PointerEventData eventData)
        {
            // Same order as enter: Selectable's exit handling runs first, then the forwarding
            // checks.
            base.OnPointerExit(eventData);
            if (!IsInteractable())
                return;

            var dropped = eventData.pointerPress;
            if (null == dropped)
                return;

            var dragComponent = dropped.GetComponent<BaseDragComponent>();
            if (null != dragComponent)
            {
                dragComponent.OnPointerExit(this);
            }
        }
    }
}
