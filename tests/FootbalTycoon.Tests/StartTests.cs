/*
 * Checks the game's start-up path from end to end. Each test starts the game with Start, changes
 * or inspects the model it returns, then starts again to see what was kept. The SaveFolder field
 * is made for each test instance and disposed after it, so every test has its own save location,
 * and the files the first test looks for sit under its Path.
 */
using System;
using System.IO;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Game;
using FootbalTycoon.UI.Game.Components;
using FootbalTycoon.UI.Game.Components.MainScreen;
using FootbalTycoon.UI.Loading;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;
using Xunit;
using static FootbalTycoon.Tests.Game;

namespace FootbalTycoon.Tests
{
    public sealed class StartTests : IDisposable
    {
        private readonly SaveFolder _saveFolder = new SaveFolder();

        public void Dispose()
        {
            _saveFolder.Dispose();
        }

        [Fact]
        public void AFreshStartSavesANewGameThatTheNextStartLoads()
        {
            var first = Start();
            Assert.True(File.Exists(Path.Combine(_saveFolder.Path, UserProfile.GetName())));
            Assert.True(File.Exists(Path.Combine(_saveFolder.Path, Team.GetName())));

            // SetChanged marks the model as changed after the counter is set. The second start
            // reading 2 shows that the marked change reached the save.
            first.MatchResultInterstitialCounter = 2;
            first.SetChanged();

            var second = Start();
            // NotSame proves the second model is a new load and not the first instance reused, so
            // the equal values below come from the save.
            Assert.NotSame(first, second);
            Assert.Equal(first.User.Money, second.User.Money);
            Assert.Equal(first.Team.Name, second.Team.Name);
            Assert.Equal(2, second.MatchResultInterstitialCounter);
            Assert.Equal(first.AppReviewData.InstallDate, second.AppReviewData.InstallDate);
        }

        [Fact]
        public void TheInvestmentsTheClockMovedAreTheOnesTheNextStartLoads()
        {
            var model = Start();
            model.Investments.Investments[InvestmentCompany.Bitcoin] = 5000;
            // Moving the clock one day is what moves the investment. The value is read after the
            // move, so the final assertion compares the moved amount and not the 5000 set above.
            MonoSingleton<MainSingletonController>.Instance.UpdateTime(model.User.CurrentGameTime.AddDays(1));
            var value = model.Investments.Investments[InvestmentCompany.Bitcoin];
            // The autosave's period.
            EngineLoop.Run(30f);

            Assert.Equal(value, Start().Investments.Investments[InvestmentCompany.Bitcoin]);
        }

        [Fact]
        public void TheGameSceneShowsTheNewClubAndItsClockMovesTheModel()
        {
            new UpdatedAppModel { TutorialFinished = true }.Save();
            var model = Start();
            var scene = Assert.IsType<GameSceneController>(UIManager.CurrentSceneController);
            Assert.Same(model, MonoSingleton<MainSingletonController>.Instance.Model);
            Assert.Same(model.User, scene.GetComponentInChildren<MainScreenController>().Model);
            // A new club holds two squads' worth of players, so a kTeamSize of n means 2n players.
            Assert.Equal(2 * Team.kTeamSize, model.Team.Players.Count);
            Assert.NotNull(model.Team.Jersey);

            var time = model.User.CurrentGameTime;
            EngineLoop.Run(3f);

            // One tick a real second; the first may fall either side of the run's end.
            var ticks = (model.User.CurrentGameTime - time).TotalMinutes / AppConfig.General.GameMinutesPerRealSeconds;
            Assert.InRange(ticks, 2, 3);
            Assert.Equal(Math.Floor(ticks), ticks);
        }
    }
}
