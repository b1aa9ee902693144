/*
 * Shows a pop-up whose content slides vertically between a hidden and a shown local Y. The content
 * slides in when the window starts, and slides back out on a downward swipe, a close-button click
 * or an Android back press. The drag handlers keep only the last per-event pointer delta, and its
 * sign at drag end picks the direction. DoSlide scales the tween length from the content's current
 * Y, blocks scrolling while it moves, and at completion either calls the base Close or turns
 * scrolling back on.
 */
using DG.Tweening;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using Prinovio;
using UnityEngine;
using UnityEngine.EventSystems;

namespace FootbalTycoon.Components
{
    public abstract class SliderWindowController<T> : PopUpWindowControllerWithModel<T>, IBeginDragHandler, IDragHandler, IEndDragHandler where T : Observable
    {
        /// <summary>
        /// Longest slide time in seconds, taken when the content travels the whole distance between
        /// the two positions.
        /// </summary>
        private const float kMaxMovementDuration = .5f;
        /// <summary>
        /// Local Y of the content when fully shown.
        /// </summary>
        private const int kOnScreenPositionY = 1362; //1920 - 558;
        /// <summary>
        /// Local Y of the content when fully hidden.
        /// </summary>
        private const int kOffScreenPositionY = -586;
        
        [SerializeField] private ExtendedButton _closeButton;
        [SerializeField] private ExtendedScrollRect _scrollRect;

        // closing curve
        private readonly AnimationCurve _closingCurve = AnimationCurve.Linear(kOffScreenPositionY, 0, kOnScreenPositionY, kMaxMovementDuration);

        // opening curve
        private AnimationCurve _openingCurve = AnimationCurve.Linear(kOnScreenPositionY, 0, kOffScreenPositionY, kMaxMovementDuration);

        // start coordinate
        private Vector2 _lastDragPosition;
        /// <summary>
        /// Movement between the last two drag events, not since drag start, so only the final
        /// direction of the gesture counts.
        /// </summary>
        private Vector2 _lastSwipeDelta;

        public void OnBeginDrag(PointerEventData eventData)
        {
            _lastDragPosition = eventData.position;
            // Reset so that a drag ending with no OnDrag call has a zero delta, which is not below
            // zero and slides the window back open.
            _lastSwipeDelta = Vector3.zero;
        }

        public void OnDrag(PointerEventData eventData)
        {
            _lastSwipeDelta = eventData.position - _lastDragPosition;
            _lastDragPosition = eventData.position;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            // A negative Y delta is a downward flick and closes the window. Any upward or zero
            // delta slides it back to the shown position.
            DoSlide(_lastSwipeDelta.y < 0);
        }

        protected override void OnStart()
        {
            base.OnStart();
            // initialize offscreen position
            _scrollRect.content.localPosition = new Vector3(0, kOffScreenPositionY, 0);
            // The content starts at the hidden Y, so the opening curve gives the full 0.5 s.
            DoSlide(false);
        }

        protected override void OnPopUpStart(object[] args)
        {
            base.OnPopUpStart(args);
            // The close button uses the same handler as the back button, so both slide the window
            // out before it closes.
            _closeButton.PointerClick.AddListener(OnAndroidBackButtonDown);

            _scrollRect.content.localPosition = new Vector3(0, kOffScreenPositionY, 0);
            DoSlide(false);
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            // Removed here as well, because Close can also be reached without DoSlide(true).
            _closeButton.PointerClick.RemoveListener(OnAndroidBackButtonDown);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            // Stops any running slide on the content so its completion callback can't fire after
            // resources are released.
            _scrollRect.content.DOKill();
        }

        /// <summary>
        /// Replaces the base behaviour of closing at once with a slide out; Close runs only when
        /// the tween completes.
        /// </summary>
        protected override void OnAndroidBackButtonDown()
        {
            DoSlide(true);
        }

        private void DoSlide(bool isClosing)
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.SliderWindow, 0, kMaxMovementDuration, false);

            // Scrolling stays off for the whole slide and is turned back on only after an opening
            // slide finishes.
            _scrollRect.Interactable = false;
            var to = isClosing ? kOffScreenPositionY : kOnScreenPositionY;
            var duration = isClosing
                ? _closingCurve.Evaluate(_scrollRect.content.transform.localPosition.y)
                : _openingCurve.Evaluate(_scrollRect.content.transform.localPosition.y);

            // Linear ease, so the speed is the same whatever the start point, matching the linear
            // duration curves.
            _scrollRect.content.transform.DOLocalMoveY(to, duration)
                .SetEase(Ease.Linear)
                .OnComplete(() => { OnSlideFinished(isClosing); })
                .Play();

            // Avoid to close twice
            if (isClosing)
            {
                _closeButton.PointerClick.RemoveListener(OnAndroidBackButtonDown);
            }
        }

        private void OnSlideFinished(bool isClosing)
        {
            // A finished closing slide hands over to Close, which runs OnClosed and the base fade
            // or downscale.
            if (isClosing)
                Close();
            else
                _scrollRect.Interactable = true;
        }
    }
}
