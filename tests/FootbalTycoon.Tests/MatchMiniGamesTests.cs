/*
 * Checks the match mini-game windows opened on their own, outside any match: the two-slider corner
 * kick, the dynamic pass game, the one-on-one and the static penalty and corner shots. The
 * constructor resets the engine loop and sets every animation prefab to 30 frames a second. It
 * then opens a two-slider corner kick, records its finish into _finished, runs 1.6 seconds and
 * taps ready. Every test therefore begins with that window open and its power bar moving. Tests
 * then step the engine by fixed amounts, tap or drag with TouchScreen, and read private fields
 * through the statically imported Field.
 */
using System;
using System.Linq;
using FootbalTycoon.Configs;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.DynamicMiniGameWindow;
using FootbalTycoon.UI.Game.Components.Windows.DynamicMiniGameWindow.Components;
using FootbalTycoon.UI.Game.Components.Windows.MiniGamesAnimationWindow;
using FootbalTycoon.UI.Game.Components.Windows.OneOnOneMiniGameWindow;
using FootbalTycoon.UI.Game.Components.Windows.StaticMiniGameWindow;
using FootbalTycoon.UI.Game.Components.Windows.TwoSlidersMiniGamesWindow;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static FootbalTycoon.Tests.Game;

namespace FootbalTycoon.Tests
{
    public sealed class MatchMiniGamesTests : IDisposable
    {
        /// <summary>
        /// The two-slider window opened in the constructor. Its children are what Child searches.
        /// </summary>
        private TwoSlidersMiniGamesWindowController _window;
        /// <summary>
        /// Stays null until the window's finish event fires; RunUntilFinished polls it.
        /// </summary>
        private TwoSlidersMiniGamesWindowController _finished;

        public MatchMiniGamesTests()
        {
            // Resetting first keeps timing left by an earlier test from affecting this one.
            EngineLoop.Reset();
            // The animation prefabs play their frames at the rate their files set.
            foreach (MiniGamesAnimationWindowController.EMiniGameAnimationType type in
                     Enum.GetValues(typeof(MiniGamesAnimationWindowController.EMiniGameAnimationType)))
            {
                // One prefab per enum value, loaded by the value's name from this folder. A
                // missing prefab makes Load return null and GetComponent throw.
                Resources.Load<GameObject>("Game/Components/MiniGames/Animations/" + type)
                    .GetComponent<MiniGamesAnimator>().Fps = 30;
            }

            // Opened as the result window opens a corner kick.
            _window = (TwoSlidersMiniGamesWindowController) PopUpController.Instance
                .CreatePopUp<TwoSlidersMiniGamesWindowController>(
                    new TwoSlidersMiniGamesWindowController.ParamsClass(
                        TwoSlidersMiniGamesWindowController.EMiniGameType.CornerKick))
                .PopUp;
            _window.OnFinished_Event += w => _finished = w;

            // 1.6 seconds lets the window finish opening so its ready button can be tapped.
            EngineLoop.Run(1.6f);
            Assert.True(TouchScreen.Tap(Child("ReadyClickerBtn")));
        }

        public void Dispose()
        {
            // Resetting again keeps this class's windows and time from carrying into the next test
            // class.
            EngineLoop.Reset();
        }

        private GameObject Child(string name)
        {
            return _window.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
        }

        /// <summary>
        /// Runs frames until the bar's line is inside the last HitZone part of the bar, then taps.
        /// </summary>
        private void TapWhenOnGreen(string bar, ConfigMoveSliderInfo info)
        {
            var line = Child(bar).GetComponentInChildren<Slider>();
            // The green zone is the top HitZone part of the bar. For example, a HitZone of 0.2
            // gives a green start of 0.8, and the loop waits until the value reaches 0.81.
            var greenFrom = 1f - info.HitZone;
            // At most 100 steps of 0.01 seconds, one second in all. The tap happens even if the
            // limit is hit, and the later assertions catch that.
            for (var i = 0; i < 100 && line.value < greenFrom + 0.01f; i++)
            {
                EngineLoop.Step(0.01f);
            }

            Assert.True(TouchScreen.Tap(Child("MainClickerBtn")));
        }

        private void RunUntilFinished()
        {
            // At most 600 frames of FrameTime, ending as soon as the finish event has set
            // _finished.
            for (var i = 0; i < 600 && _finished == null; i++)
            {
                EngineLoop.Step(EngineLoop.FrameTime);
            }
        }

        [Fact]
        public void BothLinesStoppedOnTheGreenZonesScoreAGoal()
        {
            // Power comes first and accuracy second, since the accuracy bar follows a stopped
            // power bar.
            TapWhenOnGreen("_powerBar", AppConfig.Match.TwoSlidersMiniGamePowerSlider);
            TapWhenOnGreen("_accuracyBar", AppConfig.Match.TwoSlidersMiniGameAccuracySlider);
            RunUntilFinished();

            Assert.Same(_window, _finished);
            Assert.True(_window.IsGoal);
        }

        [Fact]
        public void ALineStoppedBeforeItsGreenZoneIsAMiss()
        {
            // 0.05 seconds after ready, the power line has not yet reached its green zone.
            EngineLoop.Step(0.05f);
            Assert.True(TouchScreen.Tap(Child("MainClickerBtn")));
            RunUntilFinished();

            Assert.Same(_window, _finished);
            Assert.False(_window.IsGoal);
            // A missed power tap finishes the game directly, so the accuracy bar never becomes
            // active.
            Assert.False(Child("_accuracyBar").activeSelf);
        }

        [Fact]
        public void AnEarlyTapInTheDynamicGameFailsItOnceAndTheBallIsKickedAway()
        {
            // Opened as the result window opens a dynamic goal.
            var window = (DynamicMiniGameWindowController) PopUpController.Instance.CreatePopUp<DynamicMiniGameWindowController>(
                new object[] { 0, AppConfig.Colors.JerseyColors[0], AppConfig.Colors.JerseyColors[1] }).PopUp;
            var finishes = 0;
            window.OnFinished_Event += w => finishes++;
            EngineLoop.Run(1.6f);
            // The ball position is taken before ready, so any later movement shows the ball was
            // kicked away.
            var ball = Field<Component>(window, "_ball").transform;
            var start = ball.localPosition;

            Assert.True(TouchScreen.Tap(Field<ExtendedButton>(window, "ReadyBtn").gameObject));
            EngineLoop.Run(1f);
            // This tap comes one second after ready, earlier than the first cue this test allows
            // for.
            Assert.True(TouchScreen.Tap(Field<ExtendedButton>(window, "MainClickerBtn").gameObject));
            EngineLoop.Run(8f);

            // Eight seconds after the early tap, the finish event must have fired exactly once.
            Assert.Equal(1, finishes);
            Assert.NotEqual(start, ball.localPosition);
        }

        [Fact]
        public void EveryPassTappedWhileItsCueShowsScoresTheDynamicGoal()
        {
            // Opened as the result window opens a dynamic goal.
            var window = (DynamicMiniGameWindowController) PopUpController.Instance.CreatePopUp<DynamicMiniGameWindowController>(
                new object[] { 0, AppConfig.Colors.JerseyColors[0], AppConfig.Colors.JerseyColors[1] }).PopUp;
            var finished = false;
            window.OnFinished_Event += w => finished = true;
            EngineLoop.Run(1.6f);
            var cue = Field<GameObject>(window, "_tapNow");

            Assert.True(TouchScreen.Tap(Field<ExtendedButton>(window, "ReadyBtn").gameObject));
            // Up to 3000 steps of 0.01 seconds, 30 seconds in all. A tap is sent on every step
            // where the tap-now cue is visible.
            for (var i = 0; i < 3000 && !finished; i++)
            {
                EngineLoop.Step(0.01f);
                if (cue.activeSelf)
                    Assert.True(TouchScreen.Tap(Field<ExtendedButton>(window, "MainClickerBtn").gameObject));
            }

            Assert.True(finished);
            Assert.True(window.IsGoal);
        }

        [Fact]
        public void AnOpponentStoppedRightAfterHisTackleDoesNotStartRunningAgain()
        {
            // The receiver's opponent tackles at random on a pass after the first, so rounds are
            // played until one does; a second tap at once is too fast and stops every player.
            PlayerMiniGameComponent tackler = null;
            // Up to 20 fresh windows are tried, since the tackle happens only at random.
            for (var round = 0; round < 20 && tackler == null; round++)
            {
                var window = (DynamicMiniGameWindowController) PopUpController.Instance.CreatePopUp<DynamicMiniGameWindowController>(
                    new object[] { 0, AppConfig.Colors.JerseyColors[0], AppConfig.Colors.JerseyColors[1] }).PopUp;
                EngineLoop.Run(1.6f);
                var cue = Field<GameObject>(window, "_tapNow");
                var clicker = Field<ExtendedButton>(window, "MainClickerBtn").gameObject;
                Assert.True(TouchScreen.Tap(Field<ExtendedButton>(window, "ReadyBtn").gameObject));
                for (var i = 0; i < 3000 && tackler == null && !window.IsGoal; i++)
                {
                    EngineLoop.Step(0.01f);
                    if (!cue.activeSelf)
                        continue;
                    Assert.True(TouchScreen.Tap(clicker));
                    // The opponent is read after each tap; a tackle is recognised only if that tap
                    // did not end the game in a goal.
                    var opponent = Field<PlayerMiniGameComponent>(window, "selectedOponent");
                    if (!window.IsGoal && opponent.CurrentAnimation == PlayerAnimations.Tackle)
                        tackler = opponent;
                }

                // A round without a tackle is closed before the next window opens. Otherwise the
                // immediate second tap is the quick tap the comment above describes.
                if (tackler == null)
                    window.Close();
                else
                    Assert.True(TouchScreen.Tap(clicker));
            }
            // 1.5 seconds later the tackler's animator must be in an Idle state rather than
            // running.
            EngineLoop.Run(1.5f);

            Assert.StartsWith("Idle", Field<Animator>(tackler, "_animator").CurrentState);
        }

        [Fact]
        public void AOneOnOneShotIntoTheNetBesideTheKeeperIsAGoal()
        {
            // Opened as the result window opens a one-on-one.
            var window = (OneOnOneMiniGameWindowController) PopUpController.Instance.CreatePopUpWithModel<OneOnOneMiniGameWindowController>(
                OneOnOneMiniGameWindowModel.CreateOneOnOneMiniGameWindowModel(0, AppConfig.Colors.JerseyColors[0],
                    AppConfig.Colors.JerseyColors[1], false)).PopUp;
            var finished = false;
            window.OnFinished_Event += w => finished = true;
            EngineLoop.Run(1f);

            Assert.True(TouchScreen.Tap(Field<ExtendedButton>(window, "ReadyBtn").gameObject));
            // The target is given in the field's local coordinates and converted to world space.
            // The press offset is taken from the window's own position.
            var net = Field<RectTransform>(window, "_field").TransformPoint(new Vector3(66, 950, 0));
            Assert.True(TouchScreen.Press(window.gameObject, net - window.transform.position));
            TouchScreen.Release(null);
            // Ten seconds covers the shot and the window's finish.
            EngineLoop.Run(10f);

            Assert.True(finished);
            Assert.True(window.IsGoal);
        }

        /// <summary>
        /// Each row gives the arrow drag and the expected side x. The ball must stop within 50
        /// units of that x, so -471 accepts -521 to -421.
        /// </summary>
        [Theory]
        [InlineData(StaticMiniGameType.Penalty, 100, 10, -471)]
        [InlineData(StaticMiniGameType.CornerKick, 100, 0, -230)]
        public void AShotLeavingTheFieldSidewaysIsAMissThatStopsAtTheSideItCrosses(StaticMiniGameType type, int dx, int dy, float sideX)
        {
            // Opened as the result window opens a penalty or a corner kick at the goal.
            var model = StaticMiniGameWindowModel.CreateStaticMiniGameWindowModel(0, AppConfig.Colors.JerseyColors[0],
                AppConfig.Colors.JerseyColors[1], type, false);
            // Penalty rows open the penalty controller and other rows open the corner kick
            // controller, both used through the shared base type.
            var window = (StaticMiniGameWindowController) (type == StaticMiniGameType.Penalty
                ? PopUpController.Instance.CreatePopUpWithModel<PenaltyStaticMiniGameWindowController>(model)
                : PopUpController.Instance.CreatePopUpWithModel<CornerKickStaticMiniGameWindowController>(model)).PopUp;
            var finished = false;
            window.OnFinished_Event += w => finished = true;
            EngineLoop.Run(1f);

            Assert.True(TouchScreen.Tap(Field<ExtendedButton>(window, "ReadyBtn").gameObject));
            Assert.True(TouchScreen.Press(Field<Component>(window, "_arrow").gameObject, Vector2.zero));
            TouchScreen.Drag(new Vector2(dx, dy));
            TouchScreen.Release(null);
            EngineLoop.Run(0.5f);
            // The close-up ball sits inside the private _closeUp object, so two Field reads reach
            // its button. It is tapped half a second after the drag is released.
            Assert.True(TouchScreen.Tap(Field<ExtendedButton>(Field<object>(window, "_closeUp"), "_closeUpBall").gameObject));
            EngineLoop.Run(10f);

            Assert.InRange(Field<Component>(window, "_ball").transform.localPosition.x, sideX - 50, sideX + 50);
            Assert.True(finished);
            Assert.False(window.IsGoal);
        }
    }
}
