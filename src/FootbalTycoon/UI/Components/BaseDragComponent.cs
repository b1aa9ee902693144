/*
 * A selectable UI element that, while dragged, shows a floating icon under its parent Canvas that
 * follows the pointer. The class declares no drag handler interface, so something else must call
 * OnBeginDrag, OnDrag and OnEndDrag. BaseDropComponent calls OnDrop, OnPointerEnter and
 * OnPointerExit when the pressed object carries this component, and those methods raise the
 * matching events. The icon is destroyed on drop, end of drag, disable or destroy.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Components
{
    public class BaseDragComponent : Selectable
    {
        public event Action<BaseDragComponent, BaseDropComponent> Dropped;
        public event Action<BaseDragComponent, BaseDropComponent> PointerEntered;
        public event Action<BaseDragComponent, BaseDropComponent> PointerExit;

        /// <summary>
        /// Sprite shown on the drag icon; it is hidden in the Inspector, so it has to be assigned
        /// from code.
        /// </summary>
        [HideInInspector] public Sprite DraggingSprite;
        /// <summary>
        /// When true, the icon is placed on the UI surface under the pointer and takes its
        /// rotation. Otherwise it stays on this element's plane or the canvas plane.
        /// </summary>
        public bool DragOnSurfaces = true;
        public bool SetNativeSize = true;

        /// <summary>
        /// Null until InitiateDrag creates an icon; OnDrag moves it only while it is set.
        /// </summary>
        private GameObject _draggingIcon;
        private RectTransform _draggingPlane;

        /// <seealso cref="UnityEngine.UI.Selectable"/>
        protected override void OnDisable()
        {
            base.OnDisable();

            // The icon is parented to the canvas, not to this object, so it would survive a
            // disable in the middle of a drag without this cleanup.
            if(null != _draggingIcon)
            {
                Destroy(_draggingIcon);
                _draggingIcon = null;
            }
        }

        /// <seealso cref="UnityEngine.UI.Selectable"/>
        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (null != _draggingIcon)
            {
                Destroy(_draggingIcon);
                _draggingIcon = null;
            }
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            // A non-interactable element never starts a drag, and the same check guards the other
            // drag callbacks.
            if (!IsInteractable())
                return;

            InitiateDrag(eventData);
        }

        public virtual void OnDrag(PointerEventData data)
        {
            if (!IsInteractable())
                return;

            if (_draggingIcon != null)
            {
                SetDraggedPosition(data);
            }
        }
        
        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (!IsInteractable())
                return;

            if (null != _draggingIcon)
                Destroy(_draggingIcon);
        }

        protected void InitiateDrag(PointerEventData eventData)
        {
            var parentCanvas = gameObject.FindInParents<Canvas>();

            // Without a Canvas ancestor no icon is created, so the drag has no visual.
            if (null == parentCanvas)
                return;

            _draggingIcon = new GameObject("icon");
            // Passing false keeps local values under the canvas; making it the last sibling draws
            // it above the other UI.
            _draggingIcon.transform.SetParent(parentCanvas.transform, false);
            _draggingIcon.transform.SetAsLastSibling();

            var image = _draggingIcon.AddComponent<Image>();
            var group = _draggingIcon.AddComponent<CanvasGroup>();
            // The icon must not block raycasts, otherwise it would sit under the pointer and hide
            // drop targets from pointer events.
            group.blocksRaycasts = false;

            image.sprite = DraggingSprite;

            if (SetNativeSize)
                image.SetNativeSize();

            // Starting plane: this element when DragOnSurfaces is set, else the canvas.
            // SetDraggedPosition may then switch to the hovered rect.
            _draggingPlane = DragOnSurfaces ? transform as RectTransform : parentCanvas.transform as RectTransform;
            
            SetDraggedPosition(eventData);
        }

        private void SetDraggedPosition(PointerEventData data)
        {
            // Only a RectTransform under the pointer replaces the plane; otherwise the previous
            // plane is kept.
            if (DragOnSurfaces && data.pointerEnter != null && data.pointerEnter.transform as RectTransform != null)
                _draggingPlane = data.pointerEnter.transform as RectTransform;

            var rt = _draggingIcon.transform as RectTransform;

            Vector3 globalMousePos;
            // Projects the screen point onto the plane through the press camera. When that fails,
            // the icon keeps its last position and rotation.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(_draggingPlane, data.position, data.pressEventCamera, out globalMousePos))
            {
                rt.position = globalMousePos;
                rt.rotation = _draggingPlane.rotation;
            }
        }

        public virtual void OnDrop(BaseDropComponent dropComponent)
        {
            // Dropped is raised whether or not an icon exists.
            if (_draggingIcon != null)
                Destroy(_draggingIcon);

            if(null != Dropped)
                Dropped(this, dropComponent);
        }

        public virtual void OnPointerEnter(BaseDropComponent dropComponent)
        {
            if (null != PointerEntered)
                PointerEntered(this, dropComponent);
        }

        public virtual void OnPointerExit(BaseDropComponent dropComponent)
        {
            if (null != PointerExit)
                PointerExit(this, dropComponent);
        }
    }
}
