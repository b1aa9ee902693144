/*
 * Runs a three-round shooting mini-game for one player and turns the goals scored into a fitness
 * gain. OnPopUpStart resets the counters, frames the field on the ball and, half a second later,
 * arms the Ready button. A tap starts the first round through NewRound, which calls the
 * overridable InitField and NewRoundStart. Subclasses play each round and call OnRoundEnd, which
 * either schedules the next round or computes and shows NewFitness and, 2.5 seconds later, raises
 * OnFinished_Event. This class only resets and reads GoalCount and IsGoal; setting them is left to
 * subclasses.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.DynamicMiniGameWindow.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.IndividualTrainingMiniGameWindow
{
    /// <summary>
    /// Base for a player's paid individual training: a Ready tap starts the first of three rounds
    /// (balls), each ending in a goal or a miss. After the last one NewFitness holds the player's
    /// fitness raised by a third of the full boost per goal, and OnFinished_Event fires; the
    /// caller records it on the player and closes the window. Opened with the Player as the only
    /// argument: CreatePopUp&lt;IndividualTrainingRunMiniGameWindowController&gt;(player).
    /// </summary>
    public class IndividualTrainingMiniGameWindowController : PopUpWindowController
    {
        public event Action<IndividualTrainingMiniGameWindowController> OnFinished_Event;

        [SerializeField]
        protected GameObject _playerPrefab;

        [SerializeField]
        protected RectTransform _field;
        [SerializeField]
        protected Transform _holder;

        [SerializeField]
        protected BallMiniGameComponent _ball;
        [SerializeField]
        protected Animator _net;

        [SerializeField]
        protected ExtendedButton ReadyBtn;
        [SerializeField]
        private TextMeshProUGUI _readyText;
        [SerializeField]
        private TextMeshProUGUI _ballsText;
        [SerializeField]
        private TextMeshProUGUI _ratingText;

        protected List<Transform> _layerObjects = new List<Transform>();

        protected Color _playerColor;

        /// <summary>
        /// _maxSteps is both the number of rounds and the divisor in the NewFitness formula, so it
        /// must stay above zero.
        /// </summary>
        protected int _maxSteps = 3;
        protected int _currentStep;

        public bool IsGoal { get; protected set; }
        public int GoalCount { get; protected set; }

        public Player Player { get; private set; }
        public float NewFitness { get; private set; }

        protected RectTransform _cameraAnchor;

        protected RectTransform CachedRectTransform;

        /// <summary>
        /// The fitness the player reaches when every ball goes in.
        /// </summary>
        public static float GetPossibleFitness(Player player)
        {
            // Max is read as a percentage. Example: fitness 60 with a Max of 15 gives 60 * (1 + 15
            // / 100) = 69.
            return player.CurrentFitness * (1 + AppConfig.Practice.TrainingBoost.Max / 100f);
        }

        /// <summary>
        /// The training costs what the player's price would gain at the possible fitness.
        /// </summary>
        public static long GetTrainingCost(Player player)
        {
            // GetPrice is called once at full-boost fitness and once without an argument, and the
            // cost is the difference. It is fixed before any round is played, so it does not
            // depend on how many goals follow.
            return player.GetPrice(GetPossibleFitness(player)) - player.GetPrice();
        }

        protected override void OnPopUpStart(object[] args)
        {
            base.OnPopUpStart(args);

            // args[0] must be the Player. An empty array or an argument of another type throws
            // here.
            Player = (Player)args[0];
            CachedRectTransform = GetComponent<RectTransform>();

            _playerColor = new Color(0.988f, 0.309f, 0.031f);
            _currentStep = 0;
            GoalCount = 0;
            IsGoal = false;
            NewFitness = Player.CurrentFitness;

            // The ball and the net are collected for subclasses; this class only adds to the list.
            _layerObjects.Add(_ball.transform);
            _layerObjects.Add(_net.transform);

            _cameraAnchor = _ball.GetComponent<RectTransform>();
            // Asks for the offset that would bring the ball's local position to (0, half the
            // window height), then lets SetFieldPosition clamp it. Example: a ball at (120, 200)
            // in a 1000-high window asks for (-120, 300), and the clamp turns that y into 0.
            SetFieldPosition(new Vector2(-_ball.transform.localPosition.x, CachedRectTransform.rect.height / 2 - _ball.transform.localPosition.y));

            _readyText.text = AppConfig.Texts.MiniGameWindows.ReadyText;
            _ballsText.text = string.Format(AppConfig.Texts.PlayerInfoWindow.IndividualTrainingBalls, GoalCount);
            _ratingText.gameObject.SetActive(false);

            // The Ready listener is only added after half a second, so a tap while the window
            // opens does nothing. With false as the ignore-time-scale flag, this delay runs on
            // scaled time.
            DOVirtual.DelayedCall(0.5f, () =>
            {
                SoundManager.Instance.PlayEffect(SoundEffect.ShootToScore);
                ReadyBtn.PointerDown.AddListener(OnReadyClickerBtnClicked_Handler);
            }, false).Play();
        }

        /// <summary>
        /// Empty override, so the Android back button cannot leave the mini-game while it runs.
        /// </summary>
        protected override void OnAndroidBackButtonDown() { }

        private void OnReadyClickerBtnClicked_Handler()
        {
            // The listener is removed first, so a second press cannot start another round
            // sequence.
            ReadyBtn.PointerDown.RemoveAllListeners();
            ReadyBtn.gameObject.SetActive(false);
            _readyText.gameObject.SetActive(false);
            NewRound();
        }

        protected void NewRound()
        {
            InitField();
            NewRoundStart();
        }

        protected virtual void InitField()
        {
            // Each round starts with IsGoal false; a subclass must set it during the round for a
            // goal to register.
            IsGoal = false;
            _ballsText.text = string.Format(AppConfig.Texts.PlayerInfoWindow.IndividualTrainingBalls, GoalCount);
        }

        public virtual void NewRoundStart()
        {
            SoundManager.Instance.PlayEffect(SoundEffect.Whistle);
        }

        public virtual void OnRoundEnd()
        {
            // Every call uses up one round, goal or miss, so a subclass must call this exactly
            // once per round, or rounds are skipped.
            _currentStep++;
            _ballsText.text = string.Format(AppConfig.Texts.PlayerInfoWindow.IndividualTrainingBalls, GoalCount);

            if (_currentStep < _maxSteps)
            {
                DOVirtual.DelayedCall(0.5f, NewRound, false).Play();
                return;
            }

            // Each goal adds a third of the Max boost. Example: fitness 60, Max 15 and 2 goals
            // give 60 * (1 + 0.15 * 2 / 3) = 66. The expression becomes float from the left, so
            // GoalCount / _maxSteps is not truncated as an integer division.
            NewFitness = Player.CurrentFitness * (1 + AppConfig.Practice.TrainingBoost.Max / 100f * GoalCount / _maxSteps);
            _ratingText.gameObject.SetActive(true);
            // The shown rating is truncated, so 66.9 is displayed as 66.
            _ratingText.text = string.Format(AppConfig.Texts.PlayerInfoWindow.IndividualTrainingRating, (int)NewFitness);

            DOVirtual.DelayedCall(2.5f, FinishMiniGame, false).Play();
        }

        protected virtual void SetFieldPosition(Vector2 newPos)
        {
            // x stays within plus or minus half of the field's width surplus over the window; for
            // example, field 1600 and window 1000 allow -300 to 300. y stays between minus the
            // height surplus and 0.
            float x = Mathf.Clamp(newPos.x, -(_field.rect.width - CachedRectTransform.rect.width) / 2f, (_field.rect.width - CachedRectTransform.rect.width) / 2f);
            float y = Mathf.Clamp(newPos.y, -(_field.rect.height - CachedRectTransform.rect.height), 0);
            _field.anchoredPosition = new Vector2(x, y);
        }

        protected virtual void KickBallAway(PlayerMiniGameComponent player)
        {
            // The direction value is read as steps of 45 degrees: value 0 kicks along +x and value
            // 2 along +y. The ball's target is 500 units from its current anchored position.
            var force = 500;
            player.PlayAnimation(PlayerAnimations.Kick, player.CurrentDirection);

            float x = force * Mathf.Cos((int)player.CurrentDirection * 45 * Mathf.Deg2Rad);
            float y = force * Mathf.Sin((int)player.CurrentDirection * 45 * Mathf.Deg2Rad);
            var newPos = new Vector2(_ball.RectTransform.anchoredPosition.x + x, _ball.RectTransform.anchoredPosition.y + y);

            var seq = DOTween.Sequence();
            // The kick animation plays for 0.2 seconds before the ball leaves. The bounce is then
            // stopped 2 seconds later on unscaled time, because that delayed call passes true.
            seq.AppendInterval(0.2f).AppendCallback(() =>
            {
                player.StopMovement();
                player.CrossFadeAnimation(PlayerAnimations.Idle, player.CurrentDirection);
                SoundManager.Instance.PlayEffect(SoundEffect.BallKick);
                _ball.MoveToBounce(newPos, 2, 50, 2, Ease.OutQuad);
                DOVirtual.DelayedCall(2, () =>
                {
                    _ball.StopAnimation();
                }, true);
            }).Play();
        }

        protected void FinishMiniGame()
        {
            // The window itself is the event argument, so listeners read NewFitness, GoalCount and
            // Player from it.
            ActionUtils.SafeInvoke(OnFinished_Event, this);
        }
    }
}
