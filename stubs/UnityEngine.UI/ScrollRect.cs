// Stand-in for UnityEngine.UI (com.unity.ugui): ScrollRect, LayoutElement, CanvasScaler and GraphicRaycaster.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Scrolls its content (anchored at the top left of the view) by dragging, along the sides where it is larger
    /// than the view, or by normalized position: vertical 1 is the top, horizontal 0 the left.
    /// </summary>
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        [SerializeField] private RectTransform _content;

        public RectTransform content
        {
            get { return _content; }
            set { _content = value; }
        }

        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set
            {
                horizontalNormalizedPosition = value.x;
                verticalNormalizedPosition = value.y;
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return Hidden.x > 0 ? -content.anchoredPosition.x / Hidden.x : 0; }
            set { SetContentPosition(new Vector2(-value * Hidden.x, content.anchoredPosition.y)); }
        }

        public float verticalNormalizedPosition
        {
            get { return Hidden.y > 0 ? 1 - content.anchoredPosition.y / Hidden.y : 1; }
            set { SetContentPosition(new Vector2(content.anchoredPosition.x, (1 - value) * Hidden.y)); }
        }

        /// <summary>How far the content reaches past the view.</summary>
        private Vector2 Hidden
        {
            get
            {
                var view = (RectTransform)transform;
                return new Vector2(Mathf.Max(content.rect.width - view.rect.width, 0), Mathf.Max(content.rect.height - view.rect.height, 0));
            }
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            // The pointer delta is added as raw screen pixels, whereas Unity converts the pointer
            // into the view's local space and so follows canvas scaling; Unity also ignores drags
            // by buttons other than the left one.
            SetContentPosition(content.anchoredPosition + eventData.delta);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }

        private void SetContentPosition(Vector2 position)
        {
            var hidden = Hidden;
            // The position is always held inside the bounds, like Unity's Clamped movement type;
            // Unity's default, Elastic, lets the content overshoot and spring back and keeps
            // inertia after release, and neither happens here.
            position = new Vector2(Mathf.Clamp(position.x, -hidden.x, 0), Mathf.Clamp(position.y, 0, hidden.y));
            if (position == content.anchoredPosition)
                return;
            content.anchoredPosition = position;
            onValueChanged.Invoke(normalizedPosition);
        }
    }

    public class LayoutElement : UIBehaviour
    {
        public float preferredHeight { get; set; } = -1;
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode
        {
            ConstantPixelSize,
            ScaleWithScreenSize,
            ConstantPhysicalSize
        }

        public ScaleMode uiScaleMode { get; set; }
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
        public float matchWidthOrHeight { get; set; }
        public float referencePixelsPerUnit { get; set; } = 100;
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
    }

    public class GraphicRaycaster : BaseRaycaster
    {
        public enum BlockingObjects
        {
            None,
            TwoD,
            ThreeD,
            All
        }

        public BlockingObjects blockingObjects { get; set; }
        public bool ignoreReversedGraphics { get; set; } = true;
    }
}
