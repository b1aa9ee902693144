/*
 * Shows a close-up of the ball that the player gets one tap to kick before a timer runs out. Show
 * picks a background and arms both the tap listener and the timeout. A tap cancels the timeout,
 * plays the kick animation where the player tapped, and stores the tap offset from the ball
 * centre, scaled to the ball's half-size. Hide then raises BallKick with that offset, either half
 * a second after the tap or when the timeout expires.
 */
using System;
using DG.Tweening;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.StaticMiniGameWindow.Components
{
    public class CloseUpComponent : MGComponent
    {
        public event Action<Vector2> BallKick;


        [SerializeField] protected Image            _background;
        [SerializeField] protected Sprite[]         _backgroundSprites;
        [SerializeField] protected ExtendedButton   _closeUpBall;
        [SerializeField] protected Animator         _closeUpBallKick;


        private Vector2 _pointerPosition;

        private Tween Timer;


        /// <summary>
        /// bgIndex must be a valid index into _backgroundSprites.
        /// </summary>
        public void Show(int bgIndex)
        {
            _closeUpBallKick.gameObject.SetActive(false);
            gameObject.SetActive(true);
            _background.sprite = _backgroundSprites[bgIndex];

            _closeUpBall.PointerDown.AddListener(OnBallClicked);
            Timer = DOVirtual.DelayedCall(AppConfig.Match.StaticGoalTimer, Hide).Play();
        }


        protected void OnBallClicked(PointerEventData pointer)
        {
            // Removing the listener first allows only one kick for each Show.
            _closeUpBall.PointerDown.RemoveAllListeners();
            // Killing without completing keeps the timeout from calling Hide early.
            Timer.Kill(false);
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.BallKick, false);
            var worldPos = Camera.main.ScreenToWorldPoint(pointer.position);
            var localPos = transform.InverseTransformPoint(worldPos);
            _closeUpBallKick.gameObject.SetActive(true);
            _closeUpBallKick.GetComponent<RectTransform>().anchoredPosition = localPos.ToVector2();
            _closeUpBallKick.Play("Kick");
            var ballRect = _closeUpBall.GetComponent<RectTransform>();
            var offset = localPos.ToVector2() - ballRect.anchoredPosition;
            // For a ball 100 wide, a tap 25 right of its centre gives x = 25 / 50 = 0.5, and the
            // edges map to ±1.
            _pointerPosition = new Vector2(offset.x / (ballRect.sizeDelta.x / 2), offset.y / (ballRect.sizeDelta.y / 2));
            // The short delay lets the kick animation play before the component hides.
            Timer = DOVirtual.DelayedCall(0.5f, Hide).Play();
        }

        private void Hide()
        {
            _closeUpBall.PointerDown.RemoveAllListeners();
            BallKick.SafeInvoke(_pointerPosition);
            gameObject.SetActive(false);
        }
    }
}
