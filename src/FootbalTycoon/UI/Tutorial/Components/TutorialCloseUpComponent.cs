using System;
using DG.Tweening;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Tutorial.Components
{
    /// <summary>
    /// Close-up shot screen of the tutorial: marks where the lesson asks to hit the ball, waits for
    /// one press on the ball with no time limit, and reports the hit point through BallKick when
    /// it hides.
    /// </summary>
    public class TutorialCloseUpComponent : MGComponent
    {
        public event Action<Vector2> BallKick;


        [SerializeField] protected Image            _background;
        [SerializeField] protected Sprite[]         _backgroundSprites;
        [SerializeField] protected ExtendedButton   _closeUpBall;
        [SerializeField] protected Animator         _closeUpBallKick;
        [SerializeField] protected RectTransform    _tapHere;

        /// <summary>
        /// The hit point each lesson asks for, as a kick reports it: the centre kicks straight,
        /// the left side bends the ball right and the bottom chips it.
        /// </summary>
        private readonly Vector2[] _stepKickPoints = { Vector2.zero, new Vector2(-0.5f, 0f), new Vector2(0f, -0.75f) };

        private Vector2 _pointerPosition;


        /// <summary>
        /// bgIndex must be within _backgroundSprites and step within the three lessons.
        /// </summary>
        public void Show(int bgIndex, int step)
        {
            _closeUpBallKick.gameObject.SetActive(false);
            gameObject.SetActive(true);
            _background.sprite = _backgroundSprites[bgIndex];

            var ballTransform = _closeUpBall.GetComponent<RectTransform>();
            _tapHere.gameObject.SetActive(true);
            _tapHere.anchoredPosition = ballTransform.anchoredPosition + Vector2.Scale(_stepKickPoints[step], ballTransform.sizeDelta / 2);

            _closeUpBall.PointerDown.AddListener(OnBallClicked);
        }


        protected void OnBallClicked(PointerEventData pointer)
        {
            // Dropping listeners first makes the kick register once.
            _closeUpBall.PointerDown.RemoveAllListeners();
            _tapHere.gameObject.SetActive(false);
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.BallKick, false);
            var worldPosition = Camera.main.ScreenToWorldPoint(pointer.position);
            var localPosition = transform.InverseTransformPoint(worldPosition);
            _closeUpBallKick.gameObject.SetActive(true);
            _closeUpBallKick.GetComponent<RectTransform>().anchoredPosition = localPosition.ToVector2();
            _closeUpBallKick.Play("Kick");
            var ballTransform = _closeUpBall.GetComponent<RectTransform>();
            var offset = localPosition.ToVector2() - ballTransform.anchoredPosition;
            // Offset normalised by half the ball's size: the centre gives (0,0) and the edges -1 or 1.
            _pointerPosition = new Vector2(offset.x / (ballTransform.sizeDelta.x / 2), offset.y / (ballTransform.sizeDelta.y / 2));
            // The short delay lets the kick animation show before the screen hides.
            DOVirtual.DelayedCall(0.5f, Hide).Play();
        }

        private void Hide()
        {
            _closeUpBall.PointerDown.RemoveAllListeners();
            BallKick.SafeInvoke(_pointerPosition);
            gameObject.SetActive(false);
        }
    }
}
