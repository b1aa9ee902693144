/*
 * Plays through the tutorial that a new game opens with: the coach's lines and steps, how it
 * finishes and is kept, and the shooting and running mini-games it opens. Each test starts from
 * its own save folder and reaches the tutorial through the TutorialManager singleton and its
 * visual component. Child finds named objects there, and CoachText reads the coach's current line.
 * Engine time is run after every tap so that states and animations move on before the assertions.
 */
using System;
using System.IO;
using System.Linq;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game;
using FootbalTycoon.UI.Game.Components.MainScreen;
using FootbalTycoon.UI.Game.Components.Windows.FansWindow;
using FootbalTycoon.UI.Loading;
using FootbalTycoon.UI.Tutorial;
using FootbalTycoon.UI.Tutorial.Components;
using FootbalTycoon.UI.Tutorial.States;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;
using Xunit;
using static FootbalTycoon.Tests.Game;

namespace FootbalTycoon.Tests
{
    public sealed class TutorialTests : IDisposable
    {
        private readonly SaveFolder _saveFolder = new SaveFolder();

        public void Dispose()
        {
            _saveFolder.Dispose();
        }

        [Fact]
        public void ANewGameShowsTheTutorialUntilItsLastStepIsDoneAndTheNextStartShowsNone()
        {
            Start();
            var tutorial = MonoSingleton<TutorialManager>.Instance;

            Assert.IsType<TutorialMainScreenState>(tutorial.StateMachine.State);
            Assert.Equal(AppConfig.Texts.Tutorial.StepHome0, CoachText(tutorial));
            // Game time stays frozen while the tutorial runs, and finishing the tutorial unfreezes
            // it further down.
            Assert.True(MonoSingleton<AppController>.Instance.Model.User.TimeFrozen);

            Assert.True(TouchScreen.Tap(Child(tutorial, "_background")));
            EngineLoop.Run(0.1f);
            // One tap on the background moves the main screen's step from 0 to 1.
            Assert.Equal(1, tutorial.GetStep(typeof(MainScreenController)).CurrentStep);
            Assert.Equal(AppConfig.Texts.Tutorial.StepHome1, CoachText(tutorial));

            // Every step but the fans window's is taken as done, so that one is the last.
            foreach (var step in tutorial.Data.TutorialSteps.Where(s => s.SceneType != typeof(FansWindowController)))
                step.RemainingSteps = 0;

            // Passing true includes inactive objects, so the main screen is found even when it is
            // hidden.
            var mainScreen = UIManager.CurrentSceneController.GetComponentInChildren<MainScreenController>(true);
            Assert.True(TouchScreen.Tap(mainScreen.FansButton.gameObject));
            EngineLoop.Run(0.5f);
            Assert.IsType<TutorialFansWindowState>(tutorial.StateMachine.State);
            Assert.Equal(AppConfig.Texts.Tutorial.StepFans, CoachText(tutorial));

            Assert.True(TouchScreen.Tap(Child(tutorial, "_nextButton")));
            // A frame lets the finished state go before the next start tears everything down.
            EngineLoop.Run(0.1f);
            Assert.True(MonoSingleton<AppController>.Instance.Model.TutorialFinished);
            Assert.False(MonoSingleton<AppController>.Instance.Model.User.TimeFrozen);

            Start();
            Assert.True(MonoSingleton<AppController>.Instance.Model.TutorialFinished);
            // With no state in the state machine after a restart, no tutorial is shown.
            Assert.Null(MonoSingleton<TutorialManager>.Instance.StateMachine.State);
        }

        [Fact]
        public void AShotInTheTutorialsShootingGameLeavingTheFieldSidewaysStopsAtThatSideAndItsRoundStartsAgain()
        {
            Start();
            var tutorial = MonoSingleton<TutorialManager>.Instance;
            // Eleven background taps walk the steps up to the one that opens the shooting
            // mini-game.
            for (var step = 0; step < 11; step++)
            {
                Assert.True(TouchScreen.Tap(Child(tutorial, "_background")));
                EngineLoop.Run(0.1f);
            }
            var game = UnityEngine.Object.FindObjectOfType<TutorialStaticMiniGameWindowController>();
            EngineLoop.Run(1f);
            var ball = Field<Component>(game, "_ball").transform;

            // The press lands on the ball's centre, and the drag of 100 across and 10 up aims the
            // shot sideways.
            Assert.True(TouchScreen.Press(ball.gameObject, Vector2.zero));
            TouchScreen.Drag(new Vector2(100, 10));
            TouchScreen.Release(null);
            EngineLoop.Run(0.5f);
            // Tapping the close-up ball fires the shot. After 2.5 seconds the ball's x must lie
            // between -521 and -421, where it stopped at the side.
            Assert.True(TouchScreen.Tap(Field<Component>(Field<object>(game, "_closeUp"), "_closeUpBall").gameObject));
            EngineLoop.Run(2.5f);

            Assert.InRange(ball.localPosition.x, -521f, -421f);
            // Another 2.5 seconds lets the round start again, which shows as TutorialCircle being
            // active.
            EngineLoop.Run(2.5f);
            Assert.True(Field<Component>(game, "TutorialCircle").gameObject.activeSelf);
        }

        [Fact]
        public void TapsInTheTutorialsRunningGameEndEachLessonOnceAndTheNewMarkerStaysShown()
        {
            Start();
            // Opened as the tutorial's step 13 opens it.
            var game = (TutorialRunMiniGameWindowController) MonoSingleton<PopUpController>.Instance
                .CreatePopUp<TutorialRunMiniGameWindowController>().PopUp;
            EngineLoop.Run(1f);

            // A tap at x 200 and then one at x -200, both 600 up the field, make one lesson. The
            // 2.7 seconds let it end with one goal counted.
            TapField(game, 200, 600);
            EngineLoop.Run(0.1f);
            TapField(game, -200, 600);
            EngineLoop.Run(2.7f);
            Assert.Equal(1, game.GoalCount);

            TapField(game, 200, 600);
            EngineLoop.Run(1f);
            // After a single tap, the _target marker must still be active.
            Assert.True(Field<Component>(game, "_target").gameObject.activeSelf);

            TapField(game, -200, 600);
            EngineLoop.Run(0.1f);
            TapField(game, 200, 600);
            EngineLoop.Run(2.7f);
            // The second pair of taps adds exactly one more goal, so each lesson ends only once.
            Assert.Equal(2, game.GoalCount);
        }

        private static void TapField(TutorialRunMiniGameWindowController game, float x, float y)
        {
            // Points are given in the _field's local space, turned into world space, then made
            // relative to the game window's position for the press.
            var point = Field<RectTransform>(game, "_field").TransformPoint(new Vector3(x, y, 0));
            Assert.True(TouchScreen.Press(game.gameObject, point - game.transform.position));
            TouchScreen.Release(null);
        }

        private static string CoachText(TutorialManager tutorial)
        {
            return tutorial.TutorialVisualComponent.GetComponentInChildren<TutorialTrainerComponent>(true).Text.text;
        }

        private static GameObject Child(TutorialManager tutorial, string name)
        {
            return tutorial.TutorialVisualComponent.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
        }
    }
}
