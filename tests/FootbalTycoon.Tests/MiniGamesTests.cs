/*
 * Checks the penalty, practice and individual-training mini-games by running ConsoleScreen script
 * lines rather than direct taps. The constructor resets the loop, lets AppController run one
 * second, requires IsReady and keeps its model. Play executes each script line and steps one frame
 * after it. RunUntil steps frames until a condition holds or a time budget runs out, and Shown and
 * Text look objects up by their window/child path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.IndividualTrainingMiniGameWindow;
using FootbalTycoon.UI.Game.Components.Windows.PracticeWindow;
using FootbalTycoon.UI.Game.Components.Windows.StaticMiniGameWindow;
using SyroLio.Core;
using TMPro;
using UnityEngine;
using Xunit;

namespace FootbalTycoon.Tests
{
    public sealed class MiniGamesTests : IDisposable
    {
        private readonly SaveFolder _saveFolder = new SaveFolder();
        private readonly UpdatedAppModel _model;

        public MiniGamesTests()
        {
            EngineLoop.Reset();
            var app = MonoSingleton<AppController>.Instance;
            EngineLoop.Run(1f);
            // The app must be ready within one simulated second, or every test in the class fails
            // here.
            Assert.True(app.IsReady);
            _model = app.Model;
        }

        public void Dispose()
        {
            _saveFolder.Dispose();
        }

        [Fact]
        public void APenaltyAimedInsideThePostIsAGoalForTheResultWindow()
        {
            var container = MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<PenaltyStaticMiniGameWindowController>(
                StaticMiniGameWindowModel.CreateStaticMiniGameWindowModel(0, AppConfig.Colors.JerseyColors[0],
                    AppConfig.Colors.JerseyColors[1], StaticMiniGameType.Penalty, false));
            var window = (StaticMiniGameWindowController)container.PopUp;
            StaticMiniGameWindowController finished = null;
            window.OnFinished_Event += w => finished = w;

            // Script path: ready, press the arrow, drag it, release, wait, then press the close-up
            // ball to shoot.
            Play("wait 1", "tap PenaltyStaticMiniGameWindowController/ReadyBtn", "press PenaltyStaticMiniGameWindowController/_arrow",
                "drag -33 -90", "release", "wait 0.5", "press _closeUp/_closeUpBall", "release");
            Assert.True(RunUntil(() => finished != null, 20));

            Assert.True(finished.IsGoal);
            // The drag must have set ArrowPower near its top, between 0.9 and 1.
            Assert.InRange(window.PopUpWindowModel.ArrowPower, 0.9f, 1f);
        }

        [Fact]
        public void ATrainingDrillPassedAfterPracticeAddsItsBoostToTheTeamFitness()
        {
            // With one round before practice, the practice window runs the three bar taps and then
            // the pre-training pop-up.
            _model.User.RoundsBeforePractice = 1;
            MonoSingleton<PopUpController>.Instance.CreateOverlayWindowWithModel<PracticeWindowController>(
                new PracticeWindowModel(_model.User, _model.Team, _model.Settings));

            Play("wait 1.6", "tap PracticeWindowController/Button", "wait 0.3", "tap PracticeWindowController/Button", "wait 0.3",
                "tap PracticeWindowController/Button", "wait 0.5");
            // Fitness is taken after the three bar taps, so only the drill's boost is measured
            // from here.
            var afterBars = _model.Team.FitnessCoef;
            // All digits in the pre-training text are joined into one number. The assertion below
            // expects the coefficient to rise by that number over 100, so 15 would add 0.15.
            var boost = int.Parse(new string(Text("PreTrainingPopUpWindow/_text").Where(char.IsDigit).ToArray()));
            Play("tap PreTrainingPopUpWindow/_okButton", "wait 1", "tap DribblingPracticeMiniGameWindowController/ReadyBtn");
            // Waits up to 10 seconds for either the tap cue or a result pop-up, and taps while the
            // cue is shown. The loop ends once a result pop-up appears or nothing appears in time.
            while (RunUntil(() => Shown("DribblingPracticeMiniGameWindowController/_tapNow") || Shown("TrainingSuccessPopUpWindow/_okButton") || Shown("TrainingFailPopUpWindow/_okButton"), 10) && Shown("DribblingPracticeMiniGameWindowController/_tapNow"))
                Play("tap DribblingPracticeMiniGameWindowController/MainClickerBtn");
            Assert.True(RunUntil(() => Shown("TrainingSuccessPopUpWindow/_okButton"), 10));
            Play("wait 0.1", "tap TrainingSuccessPopUpWindow/_okButton", "wait 1");

            Assert.Equal(afterBars + boost / 100f, _model.Team.FitnessCoef, 4);
            // A passed drill resets the counter to TrainingRepeatTime and makes Pass the next
            // practice type. No pop-up may stay open.
            Assert.Equal(AppConfig.Practice.TrainingRepeatTime, _model.User.RoundsBeforePractice);
            Assert.Equal(PracticeType.Pass, _model.User.NextPracticeType);
            Assert.False(MonoSingleton<PopUpController>.Instance.AnyActiveWindows());
        }

        [Fact]
        public void APracticeClosedBeforeItsFirstBarStartsNoBar()
        {
            MonoSingleton<PopUpController>.Instance.CreateOverlayWindowWithModel<PracticeWindowController>(
                new PracticeWindowModel(_model.User, _model.Team, _model.Settings));

            // Going back half a second after opening closes the window before its first bar. The
            // next 1.2 seconds would let such a bar's sound start.
            Play("wait 0.5", "back", "wait 1.2");

            var sounds = Game.Field<List<AudioSource>>(MonoSingleton<SoundManager>.Instance, "_effectSoundPool");
            // No pooled effect source may be playing the TrainingStart clip.
            Assert.DoesNotContain(sounds, s => s.isPlaying && s.clip.name == nameof(SoundEffect.TrainingStart));
        }

        [Fact]
        public void AnIndividualTrainingRaisesThePlayersFitnessAThirdOfTheBoostPerGoal()
        {
            var player = Player.CreatePlayer(PlayerRole.Striker, PlayerRole.None, 2, _model.Team,
                _model.User.CurrentGameTime, TeamPosition.Main);
            _model.Team.Players.Add(player);
            var container = MonoSingleton<PopUpController>.Instance.CreatePopUp<IndividualTrainingRunMiniGameWindowController>(player);
            var window = (IndividualTrainingMiniGameWindowController)container.PopUp;
            IndividualTrainingMiniGameWindowController finished = null;
            window.OnFinished_Event += w => finished = w;

            Play("wait 1", "tap IndividualTrainingRunMiniGameWindowController/ReadyBtn");
            for (var ball = 0; ball < 3; ball++)
                Play("wait 0.5", "press IndividualTrainingRunMiniGameWindowController/_field 40 950", "release", "wait 3");
            Assert.True(RunUntil(() => finished != null, 20));

            // Each of three shots adds a third of the maximum boost. For example, fitness 60, Max
            // 30 and 3 goals give 60 * (1 + 0.3) = 78, and 1 goal gives 66.
            var expected = player.CurrentFitness * (1 + AppConfig.Practice.TrainingBoost.Max / 100f * finished.GoalCount / 3);
            Assert.Equal(expected, finished.NewFitness, 3);
            // The rating text uses the expected fitness truncated to an int, so 78.9 shows as 78.
            Assert.Equal(string.Format(AppConfig.Texts.PlayerInfoWindow.IndividualTrainingRating, (int)expected),
                Text("IndividualTrainingRunMiniGameWindowController/_ratingText"));
        }

        private static void Play(params string[] lines)
        {
            foreach (var line in lines)
            {
                // A non-null result from Execute fails the test, and one frame is stepped after
                // every line.
                Assert.Null(ConsoleScreen.Execute(line));
                EngineLoop.Step(EngineLoop.FrameTime);
            }
        }

        private static bool RunUntil(Func<bool> condition, float seconds)
        {
            // Time advances by FrameTime per step up to the budget. The condition is tested once
            // more after the loop, so one that becomes true on the last frame still counts.
            for (var time = 0f; time < seconds && !condition(); time += EngineLoop.FrameTime)
                EngineLoop.Step(EngineLoop.FrameTime);
            return condition();
        }

        private static bool Shown(string path)
        {
            // Find gives a non-null object when the path resolves; the out value is not needed.
            return ConsoleScreen.Find(path, out _) != null;
        }

        private static string Text(string path)
        {
            return ConsoleScreen.Find(path, out _).GetComponent<TextMeshProUGUI>().text;
        }
    }
}
