/*
 * Drives the match cycle end to end, through the UI and through the main controller. It covers
 * fast-forwarding into a match, the preparation and result windows, sold matches, season ends, a
 * cup match, and the player-count and bankruptcy warnings. Each test gets a model from the
 * statically imported Start. It then either taps named buttons with TouchScreen and advances time
 * with EngineLoop.Run, or calls MainSingletonController methods such as PlayNextMatch,
 * SellNextMatch, UpdateCurrentRoundResult and ShowMatchResultsWindows directly. Open windows are
 * found with Window, which takes the last active pop-up of the requested type and fails the test
 * if there is none.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game;
using FootbalTycoon.UI.Game.Components;
using FootbalTycoon.UI.Game.Components.MainScreen;
using FootbalTycoon.UI.Game.Components.PopUps.BankruptcyWarningPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.ChampionshipRoundResultPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.FastForwardVerificationPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.InsufficientPlayersWarningPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.LeagueChangedPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.SellGameOfferPopUp;
using FootbalTycoon.UI.Game.Components.Windows.BankruptcyWindow;
using FootbalTycoon.UI.Game.Components.Windows.GamePreparationWindow;
using FootbalTycoon.UI.Game.Components.Windows.GameResultWindow;
using FootbalTycoon.UI.Game.Components.Windows.NewsWindow;
using FootbalTycoon.UI.Loading;
using SyroLio.Core;
using SyroLio.UI;
using TMPro;
using UnityEngine;
using Xunit;
using static FootbalTycoon.Tests.Game;

namespace FootbalTycoon.Tests
{
    public sealed class MatchChainTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for every test, so each test gets its own SaveFolder,
        /// which Dispose releases afterwards.
        /// </summary>
        private readonly SaveFolder _saveFolder = new SaveFolder();

        public void Dispose()
        {
            _saveFolder.Dispose();
        }

        [Fact]
        public void SkipToMatchPlaysTheMatchThroughPreparationAndResultToTheRoundResult()
        {
            var model = Start();
            // The cast assumes the starting championship is a League; anything else throws
            // InvalidCastException here.
            var league = (League) model.Championships.Championship;
            // Money and news count are baselines taken before the match, compared once the round
            // result is closed.
            var money = model.User.Money;
            var news = model.UserNews.NewsEvents.Count;
            // This match is the one that shows the interstitial.
            model.MatchResultInterstitialCounter = AppConfig.Match.InterstitialFrequency - 1;

            // Passing true lets the search reach an inactive MainScreenController as well.
            var mainScreen = UIManager.CurrentSceneController.GetComponentInChildren<MainScreenController>(true);
            // Each Tap is wrapped in Assert.True, so a tap reported as not landing fails the test
            // at that point.
            Assert.True(TouchScreen.Tap(Child(mainScreen, "_fastForwardTimeButton")));
            // Half a second lets the verification pop-up open before its yes button is searched
            // for.
            EngineLoop.Run(0.5f);
            Assert.True(TouchScreen.Tap(Child(Window<FastForwardVerificationPopUpWindowController>(), "_yesButton")));
            // The loader, the time jump and the trip to the match, which ends by itself.
            EngineLoop.Run(5f);

            var preparation = Window<GamePreparationWindowController>();
            // The boost button is pressed only when the preparation model offers a boost.
            if (preparation.PopUpWindowModel.HasBoost)
            {
                Assert.True(TouchScreen.Tap(Child(preparation, "_boostButton")));
            }
            Assert.True(TouchScreen.Tap(Child(preparation, "_beginButton")));
            EngineLoop.Run(0.5f);

            var result = Window<GameResultWindowController>();
            var match = result.PopUpWindowModel.Match;
            // The continue button is taken before the loop, so the loop condition can poll its
            // activeSelf.
            var continueButton = Child(result, "_continueButton");
            // Shared across loop passes so that each mini-game window gets its finish event raised
            // only once.
            var finished = new HashSet<PopUpWindowController>();
            // At most 400 passes of half a second, 200 seconds of game time. Each pass first ends
            // any open mini-game so the result reveal does not wait on input.
            for (var i = 0; i < 400 && !continueButton.activeSelf; i++)
            {
                FinishMiniGames(finished);
                EngineLoop.Run(0.5f);
            }

            Assert.True(continueButton.activeSelf);
            // The interstitial match resets the counter from InterstitialFrequency - 1 to 0.
            Assert.Equal(0, model.MatchResultInterstitialCounter);
            // Every event in the match result must be listed in the result window's events
            // provider.
            Assert.Equal(match.MatchResult.Events.Length, result.PopUpWindowModel.MatchEventsDataProvider.AvailableModelsCount);
            // The shown score counts both plain goals and mini-game goals for each side, as Goals
            // does.
            Assert.Equal(Goals(match, match.HomeTeam).ToString(), Child(result, "_homeTeamScore").GetComponent<TextMeshProUGUI>().text);
            Assert.Equal(Goals(match, match.AwayTeam).ToString(), Child(result, "_awayTeamScore").GetComponent<TextMeshProUGUI>().text);

            Assert.True(TouchScreen.Tap(continueButton));
            EngineLoop.Run(1f);
            // Continue on the result window leads to the round result pop-up, and its own continue
            // releases frozen time.
            Assert.True(TouchScreen.Tap(Child(Window<ChampionshipRoundResultPopUpWindowController>(), "_continueButton")));
            Assert.False(model.User.TimeFrozen);
            EngineLoop.Run(0.5f);

            // One played match moves the league from round 0 to round 1, and the user's team shows
            // one game played.
            Assert.Equal(1, league.CurrentRound);
            Assert.Equal(1, league.GetLeagueTeam(model.Team).GamesPlayed);
            // Summed over the whole ladder, so any awarded points in the round satisfy it.
            Assert.True(league.Ladder.Sum(t => t.Points) > 0);
            Assert.NotEqual(money, model.User.Money);
            // A draw in which both sides scored is the one result that makes no news.
            if (match.MatchResult.GetMatchResultType(model.Team) != MatchResultType.Draw || Goals(match, model.Team) == 0)
            {
                Assert.True(model.UserNews.NewsEvents.Count > news);
            }
        }

        [Fact]
        public void TheResultWindowsMiniGamesAlsoComeFromTheWeightedGroups()
        {
            var model = Start();
            var main = MonoSingleton<MainSingletonController>.Instance;
            var groupGames = new[]
            {
                MatchEventType.Penalty, MatchEventType.PenaltyForMe, MatchEventType.Feint, MatchEventType.Tackle,
                MatchEventType.CornerKick, MatchEventType.FreeKick, MatchEventType.BallPass, MatchEventType.TacticMove,
                MatchEventType.ShootToScore, MatchEventType.ThrowIn,
            };
            var types = new List<MatchEventType>();
            // Eight matches bring sixteen mini-games.
            for (var round = 0; round < 8; round++)
            {
                // GetNextMatch is asked again each round, so each pass plays the following
                // fixture.
                var match = model.Championships.Championship.GetNextMatch(model.Team);
                main.PlayNextMatch(match, 0f);
                // The event types are read only after the result window is created, so whatever
                // the window adds to the match result is included.
                PopUpController.Instance.CreatePopUpWithModel<GameResultWindowController>(
                    GameResultWindowModel.CreateGameResultWindowModel(match, model.User, model.Team, model.Settings,
                        model.Championships.Championship.CurrentRound));
                types.AddRange(match.MatchResult.Events.Select(e => e.Type));
                // Closing each result window keeps a single GameResultWindowController open for
                // Window to find in the next round.
                Window<GameResultWindowController>().Close();
                EngineLoop.Run(0.5f);
            }

            // groupGames.Contains is passed as the predicate, so the assertion holds if any
            // collected type is in the group list.
            Assert.Contains(types, groupGames.Contains);
        }

        [Fact]
        public void ContinueTakesBackOnlyTheMatchsOwnNewsAndTheBadgeFollows()
        {
            var model = Start();
            var main = MonoSingleton<MainSingletonController>.Instance;
            var league = model.Championships.Championship;
            // Two sold matches, then a played one, the third, which brings the random news.
            main.SellNextMatch(league.GetNextMatch(model.Team));
            main.SellNextMatch(league.GetNextMatch(model.Team));
            // Snapshot of the news after the two sales, compared with the news left after the
            // played match is settled again.
            var news = model.UserNews.NewsEvents.ToList();
            var match = league.GetNextMatch(model.Team);

            // A won match that the result window's mini-games turned into a 1-1 draw, which makes no news.
            main.PlayNextMatch(match, 100f);
            // One Goal event per team replaces the played events, turning the 100f win into a 1-1
            // draw before the result is recomputed.
            match.MatchResult.Events = match.MatchResult.Teams.Select(t => new MatchEvent { Type = MatchEventType.Goal, Team = t }).ToArray();
            main.UpdateCurrentRoundResult();

            // Peek gives the first entry, which must be the random news. Skip(1) must then equal
            // the earlier snapshot, so no match news may remain.
            Assert.Equal(NewsEventType.RandomNews, model.UserNews.NewsEvents.Peek().Type);
            Assert.Equal(news, model.UserNews.NewsEvents.Skip(1));
            // Field reads the private badge component from the top panel, and its count text must
            // match the unread count.
            var badge = Field<NewsCountIndicator>(TopPanel(), "_newsCountIndicator");
            Assert.Equal(model.UserNews.UnreadNews.Count.ToString(), Field<TextMeshProUGUI>(badge, "_count").text);
        }

        [Fact]
        public void ASoldMatchIsLostAndTheOfferEndsWithTheRoundResult()
        {
            var model = Start();
            var match = model.Championships.Championship.GetNextMatch(model.Team);
            // With the offer flag set, reaching the next match time opens the sell offer instead
            // of the match.
            model.User.IsSellGameOffer = true;

            MonoSingleton<MainSingletonController>.Instance.UpdateTime(model.User.NextMatchTime);
            EngineLoop.Run(0.5f);
            var offer = Window<SellGameOfferPopUpWindow>();
            Assert.True(TouchScreen.Tap(Child(offer, "_okButton")));
            EngineLoop.Run(0.5f);

            // Accepting the offer records a loss and completes the round before the offer window
            // is closed.
            Assert.Equal(MatchResultType.Loss, match.MatchResult.GetMatchResultType(model.Team));
            Assert.Equal(1, model.Championships.Championship.CurrentRound);
            Assert.True(TouchScreen.Tap(Child(offer, "_closeButton")));
            EngineLoop.Run(0.5f);

            Assert.False(model.User.IsSellGameOffer);
            // Window asserts non-null itself, so this call alone checks that the round result
            // pop-up opened.
            Window<ChampionshipRoundResultPopUpWindowController>();
        }

        [Fact]
        public void ASeasonPlayedToItsEndShowsTheDivisionPopUpOnceAndTheNextSeasonStarts()
        {
            var model = Start();
            var main = MonoSingleton<MainSingletonController>.Instance;
            var league = (League) model.Championships.Championship;

            // Reference comparison: the loop plays until the controller replaces the championship
            // object, meaning the season has ended.
            while (model.Championships.Championship == league)
            {
                main.PlayNextMatch(league.GetNextMatch(model.Team), 0f);
            }
            main.ShowMatchResultsWindows();
            EngineLoop.Run(0.5f);

            var popUp = Window<LeagueChangedPopUpWindow>();
            // Confirming the division pop-up unfreezes time. After it the old championship is
            // cleared and the new one starts at round 0.
            Assert.True(TouchScreen.Tap(Child(popUp, "_okButton")));
            Assert.False(model.User.TimeFrozen);
            EngineLoop.Run(0.5f);

            Assert.Null(model.Championships.OldChampionship);
            Assert.Equal(0, model.Championships.Championship.CurrentRound);

            // A fresh start with one played match must not show the division pop-up again.
            model = Start();
            main = MonoSingleton<MainSingletonController>.Instance;
            main.PlayNextMatch(model.Championships.Championship.GetNextMatch(model.Team), 0f);
            main.ShowMatchResultsWindows();
            EngineLoop.Run(0.5f);
            Assert.DoesNotContain(PopUpController.Instance.ActiveWindows, w => w.PopUp is LeagueChangedPopUpWindow);
        }

        [Fact]
        public void SeasonWagesAreChargedOnceWhenTheLastMatchIsContinued()
        {
            var model = Start();
            var main = MonoSingleton<MainSingletonController>.Instance;
            var league = model.Championships.Championship;
            // Plays the whole season through PlayNextMatch, which already rolls the championship
            // over at the end.
            while (model.Championships.Championship == league)
            {
                main.PlayNextMatch(league.GetNextMatch(model.Team), 0f);
            }
            var money = model.User.Money;

            // A further continue after the rollover must not charge wages a second time, so money
            // stays equal.
            main.UpdateCurrentRoundResult();

            Assert.Equal(money, model.User.Money);
        }

        [Fact]
        public void AfterASeasonsLastMatchIsSoldTheNextMatchsContinueShowsTheRoundResultAndKeepsTheTrophy()
        {
            var model = Start();
            var main = MonoSingleton<MainSingletonController>.Instance;
            var league = model.Championships.Championship;
            // Every match of the first season is sold rather than played.
            while (model.Championships.Championship == league)
            {
                main.SellNextMatch(league.GetNextMatch(model.Team));
            }
            main.ShowMatchResultsWindows();
            // Trophies are snapshotted after the season results are shown, and must be unchanged
            // after the next season's first match.
            var trophies = model.Trophies.Trophies.ToList();

            main.PlayNextMatch(model.Championships.Championship.GetNextMatch(model.Team), 0f);
            main.UpdateCurrentRoundResult();
            main.ShowMatchResultsWindows();

            Window<ChampionshipRoundResultPopUpWindowController>();
            Assert.Equal(trophies, model.Trophies.Trophies);
        }

        [Fact]
        public void ACupMatchsResultIsSettledWithoutTheLeagueOnlySlideChecks()
        {
            var model = Start();
            var main = MonoSingleton<MainSingletonController>.Instance;
            // A cup built from the current time and the starting league replaces the championship.
            // The model is assigned back to the controller so it plays the cup.
            var cup = Cup.CreateCup(model.User.CurrentGameTime, (League) model.Championships.Championship);
            model.Championships.Championship = cup;
            main.Model = model;

            // A rival without players has no goal chance when none is kept, so the cup goes on.
            var match = cup.GetNextMatch(model.Team);
            (match.HomeTeam.Id == model.Team.Id ? match.AwayTeam : match.HomeTeam).Players.Clear();
            // AppConfig is static and shared by other tests, so the old value is restored in
            // finally even if the match throws.
            var minGoalChance = AppConfig.Match.MinGoalChance;
            AppConfig.Match.MinGoalChance = 0;
            try
            {
                main.PlayNextMatch(match, 100f);
            }
            finally
            {
                AppConfig.Match.MinGoalChance = minGoalChance;
            }
            main.UpdateCurrentRoundResult();

            // The same cup object must still be current after settling, with its round advanced to
            // 1 and none of the league slide flags set.
            Assert.Same(cup, model.Championships.Championship);
            Assert.Equal(1, cup.CurrentRound);
            Assert.False(model.User.IsSlide2 || model.User.IsSlide6 || model.User.IsSlide8);
        }

        [Fact]
        public void ATeamShortOfPlayersIsWarnedOnceAYear()
        {
            var model = Start();
            var main = MonoSingleton<MainSingletonController>.Instance;
            // Removing every Main-position player leaves the team short for the quantity check.
            model.Team.Players.RemoveAll(p => p.TeamPosition == TeamPosition.Main);

            // Setting the check time to now makes the next UpdateTime run the player-quantity
            // check.
            model.User.PlayerQuantityCheckTime = model.User.CurrentGameTime;
            main.UpdateTime(model.User.CurrentGameTime);
            EngineLoop.Run(0.5f);

            Window<InsufficientPlayerWarningPopUpWindowController>();
            // After warning, the check is pushed one year ahead of the current game time.
            Assert.Equal(model.User.CurrentGameTime.AddYears(1), model.User.PlayerQuantityCheckTime);
        }

        [Fact]
        public void MoneyBelowTheLineGivesTheWarningThenTheBankruptcyWindowWhoseGameOverStartsANewClub()
        {
            var model = Start();
            var main = MonoSingleton<MainSingletonController>.Instance;
            var team = model.Team;

            // Consuming one more than the balance leaves the club one unit below zero, which
            // triggers the warning.
            UserService.ConsumeMoney(model.User.Money + 1);
            main.UpdateTime(model.User.CurrentGameTime);
            EngineLoop.Run(0.5f);
            Assert.True(TouchScreen.Tap(Child(Window<BankruptcyWarningPopUpWindowController>(), "_okButton")));
            EngineLoop.Run(0.5f);

            // A reset time equal to now makes this UpdateTime open the bankruptcy window, which
            // freezes time.
            model.User.BankruptcyResetTime = model.User.CurrentGameTime;
            main.UpdateTime(model.User.CurrentGameTime);
            EngineLoop.Run(0.5f);
            var bankruptcy = Window<BankruptcyWindowController>();
            Assert.True(model.User.TimeFrozen);

            Assert.True(TouchScreen.Tap(Child(bankruptcy, "_gameOverButton")));
            EngineLoop.Run(1f);

            // Game over replaces the app model. The new one must have a different team id and the
            // configured starting balance.
            var newModel = MonoSingleton<AppController>.Instance.Model;
            Assert.IsType<GameSceneController>(UIManager.CurrentSceneController);
            Assert.NotEqual(team.Id, newModel.Team.Id);
            Assert.Equal(AppConfig.General.StartingBalance, newModel.User.Money);
        }

        private static T Window<T>() where T : PopUpWindowController
        {
            // LastOrDefault picks the most recently opened window when several of the same type
            // are active.
            var window = PopUpController.Instance.ActiveWindows.Select(c => c.PopUp).OfType<T>().LastOrDefault();
            Assert.NotNull(window);
            return window;
        }

        private static GameObject Child(Component component, string name)
        {
            // The search includes inactive children and takes the first exact name match; First
            // throws if no child has that name.
            return component.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
        }

        private static int Goals(Match match, Team team)
        {
            // Counts both Goal and GoalInMiniGame events that IsTeamEvent attributes to the given
            // team.
            return match.MatchResult.Events.Count(e =>
                (e.Type == MatchEventType.Goal || e.Type == MatchEventType.GoalInMiniGame) && e.IsTeamEvent(team));
        }

        /// <summary>
        /// Ends each open mini-game once, as its own finish would, so the reveal goes on.
        /// </summary>
        private static void FinishMiniGames(HashSet<PopUpWindowController> finished)
        {
            // The window list is copied first, because invoking a finish handler can close windows
            // and change ActiveWindows while it is enumerated.
            foreach (var window in PopUpController.Instance.ActiveWindows.Select(c => c.PopUp).ToList())
            {
                // Reflection does not return private fields declared on base classes, so the type
                // chain is walked upward until a type declares OnFinished_Event.
                for (var type = window.GetType(); type != null; type = type.BaseType)
                {
                    var field = type.GetField("OnFinished_Event", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (field == null)
                        continue;
                    // HashSet.Add returns false for a window already finished, so its event is
                    // never raised twice. A null delegate, with no subscribers, is skipped.
                    if (finished.Add(window))
                        ((Delegate) field.GetValue(window))?.DynamicInvoke(window);
                    // Stops at the first declaring type, so a field found further up the chain is
                    // not invoked again.
                    break;
                }
            }
        }
    }
}
