/*
 * Plays the game through its UI and checks each opened window against the live model held by the
 * AppController singleton, rather than against fixed values. It covers the league ladder, distinct
 * club names over several seasons, the cup bracket, fans income, the news list with its unread
 * count, the unread-news pop-up after a match, settings that survive a restart, and a confirmed
 * game reset. A second StartGame or Start within a test reloads from the saves written earlier in
 * that test, which is how the tests check that changes were saved.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Components.Table;
using FootbalTycoon.UI.Game.Components;
using FootbalTycoon.UI.Game.Components.MainScreen;
using FootbalTycoon.UI.Game.Components.PopUps.ChampionshipRoundResultPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.GameResetVerificationPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.UnreadNewsPopUp;
using FootbalTycoon.UI.Game.Components.UniversalTopPanel;
using FootbalTycoon.UI.Game.Components.Windows.CupWindow;
using FootbalTycoon.UI.Game.Components.Windows.FansWindow;
using FootbalTycoon.UI.Game.Components.Windows.LeagueWindow;
using FootbalTycoon.UI.Game.Components.Windows.LeagueWindow.LadderTab;
using FootbalTycoon.UI.Game.Components.Windows.LeagueWindow.MatchesTab;
using FootbalTycoon.UI.Game.Components.Windows.NewsWindow;
using FootbalTycoon.UI.Game.Components.Windows.NewsWindow.NewsTable;
using FootbalTycoon.UI.Game.Components.Windows.SettingsWindow;
using FootbalTycoon.UI.Loading;
using SyroLio.Core;
using SyroLio.UI;
using TMPro;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static FootbalTycoon.Tests.Game;

namespace FootbalTycoon.Tests
{
    /// <summary>
    /// The league, cup, fans, news and settings windows, each opened from its button after a start
    /// from the loading screen.
    /// </summary>
    public sealed class LeagueNewsSettingsTests : IDisposable
    {
        /// <summary>
        /// A fresh SaveFolder for each test, disposed when the test ends.
        /// </summary>
        private readonly SaveFolder _saveFolder = new SaveFolder();

        public void Dispose()
        {
            _saveFolder.Dispose();
        }

        [Fact]
        public void LeagueButtonShowsEveryTeamOfTheLadderWithItsPoints()
        {
            var mainScreen = StartGame();
            var model = MonoSingleton<AppController>.Instance.Model;
            var league = (League) model.Championships.Championship;
            // Plays one round first, so the ladder has points to compare.
            league.ConsumeCurrentRound(model.Team);

            var window = Tap<LeagueWindowController>(mainScreen.Championship.gameObject);

            // The table's data provider must list exactly the ladder's rows, in the same order,
            // compared by team id and by points.
            var provider = Field<Table>(window, "_ladderTable").Model.DataProvider;
            Assert.Equal(league.Ladder.Count, provider.TotalProvidableItemsQuantity);
            var rows = Enumerable.Range(0, provider.TotalProvidableItemsQuantity)
                .Select(i => ((LadderCellModel) provider.GetCellModel(i)).LeagueTeam).ToList();
            Assert.Equal(league.Ladder.Select(t => t.Team.Id), rows.Select(t => t.Team.Id));
            Assert.Equal(league.Ladder.Select(t => t.Points), rows.Select(t => t.Points));

            // Only built, on-screen cells are returned. The test expects the first of them to be
            // the leader, with its points shown as plain ToString text.
            var shown = Field<Table>(window, "_ladderTable").GetVisibleViewsList().Cast<LadderCellController>().First();
            Assert.Equal(league.Ladder[0].Points.ToString(), Field<TextMeshProUGUI>(shown, "_points").text);
        }

        [Fact]
        public void EveryClubOfALeagueHasItsOwnNameSeasonAfterSeason()
        {
            var model = Start();
            var league = (League) model.Championships.Championship;
            // Four seasons in a row, each new league built from the previous one with the user's
            // team. Every ladder must have as many distinct club names as it has rows.
            for (var season = 0; season < 4; season++)
            {
                Assert.Equal(league.Ladder.Count, league.Ladder.Select(t => t.Team.Name).Distinct().Count());
                league = League.CreateLeague(model.User.CurrentGameTime, league, model.Team);
            }
        }

        [Fact]
        public void CupBracketShowsUndrawnSidesAsPlaceholders()
        {
            var mainScreen = StartGame();
            var model = MonoSingleton<AppController>.Instance.Model;
            var league = (League) model.Championships.Championship;
            var userRow = league.GetLeagueTeam(model.Team);
            // Moves the user's row to the top of the ladder before the cup is built from this
            // league.
            league.Ladder.Remove(userRow);
            league.Ladder.Insert(0, userRow);
            var cup = Cup.CreateCup(model.User.CurrentGameTime, league);
            model.Championships.Championship = cup;

            var window = Tap<CupWindowController>(mainScreen.Championship.gameObject);

            var table = Field<Table>(window, "_bracketTable");
            // The table has one item per cup match across all rounds.
            Assert.Equal(cup.Rounds.Sum(r => r.Matches.Count), table.Model.DataProvider.TotalProvidableItemsQuantity);
            // Setting the position to 0 moves a Unity ScrollRect to its bottom. One short engine
            // step lets the table build cells for the new position, so the last visible cell is
            // expected to be the final.
            table.View.ScrollRect.verticalNormalizedPosition = 0;
            EngineLoop.Step(0.1f);
            var final = table.GetVisibleViewsList().Cast<MatchCellController>().Last();
            Assert.Same(cup.Rounds.Last().Matches[0], final.CellModel.Match);
            // The final's sides are not drawn yet, so its home name must show the configured
            // placeholder text.
            Assert.Equal(AppConfig.Texts.CupScreen.PlaceholderTeamName, Field<TextMeshProUGUI>(final, "_homeTeamName").text);
        }

        [Fact]
        public void FansButtonShowsTheIncomePerMatch()
        {
            var mainScreen = StartGame();
            var fans = MonoSingleton<AppController>.Instance.Model.Fans;

            var window = Tap<FansWindowController>(mainScreen.FansButton.gameObject);

            Assert.Same(fans, window.PopUpWindowModel);
            // The expected text is the income per game, formatted with thousand separators and
            // placed into the FundsFormat template.
            Assert.Equal(string.Format(AppConfig.Texts.FundsFormat, UIService.FormatNumberWithThousandSeparator(fans.GetIncomePerGame())),
                Field<TextMeshProUGUI>(window, "_incomePerMatch").text);
        }

        [Fact]
        public void NewsButtonListsNewestFirstAndClearsTheUnreadCount()
        {
            StartGame();
            var model = MonoSingleton<AppController>.Instance.Model;
            // The two news items are logged a game day apart, so their dates differ and the
            // descending-order check below means something.
            NewsService.LogNews(NewsEventType.GameWon, false);
            model.User.CurrentGameTime = model.User.CurrentGameTime.AddDays(1);
            NewsService.LogNews(NewsEventType.GameLost, false);
            Assert.NotEmpty(model.UserNews.UnreadNews);
            var indicator = Field<NewsCountIndicator>(TopPanel(), "_newsCountIndicator");
            // Before the window opens, the indicator must show the unread count as a number.
            Assert.Equal(model.UserNews.UnreadNews.Count.ToString(), Field<TextMeshProUGUI>(indicator, "_count").text);

            var window = Tap<NewsWindowController>(Field<ExtendedButton>(TopPanel(), "_newsButton").gameObject);

            // Opening the window must mark all news as read and drop the indicator to 0.
            Assert.Empty(model.UserNews.UnreadNews);
            Assert.Equal("0", Field<TextMeshProUGUI>(indicator, "_count").text);
            var cells = Field<Table>(window, "_table").GetVisibleViewsList().Cast<NewsEventCellController>().ToList();
            var dates = cells.Select(c => c.CellModel.NewsEvent.Date).ToList();
            // The visible cells must be in descending date order, with the newest logged date on
            // top.
            Assert.True(dates.Count >= 2);
            Assert.Equal(dates.OrderByDescending(d => d), dates);
            Assert.Equal(model.UserNews.NewsEvents.Max(n => n.Date), dates[0]);
            Assert.Equal(cells[0].CellModel.NewsEvent.Type.GetNewsText(), Field<TextMeshProUGUI>(cells[0], "_text").text);

            // The restart reloads the saved model, so unread news staying empty shows the cleared
            // state was saved.
            StartGame();
            Assert.Empty(MonoSingleton<AppController>.Instance.Model.UserNews.UnreadNews);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ASoldOrDisqualifiedMatchLeavesADueUnreadNewsPopUpDue(bool sold)
        {
            var model = StartWithUnreadNewsDue();
            var due = model.User.NextNewsPopUpTime;
            model.User.IsSellGameOffer = sold;
            // Without a sale, moving the first team player to the reserve changes how the match
            // ends. The round result pop-up then closes with its OK button, while a sold match
            // first brings an extra pop-up with an OK button, and its result pop-up closes with a
            // close button.
            if (!sold)
                model.Team.TeamPlayers[0].TeamPosition = TeamPosition.Reserve;
            // Jumping the game clock to the next match time makes the match play, and half a
            // second of engine time lets the pop-ups open.
            MonoSingleton<MainSingletonController>.Instance.UpdateTime(model.User.NextMatchTime);
            EngineLoop.Run(0.5f);

            var popUp = PopUpController.Instance.ActiveWindows.Last().PopUp;
            if (sold)
                popUp = Tap<PopUpWindowController>(Field<ExtendedButton>(popUp, "_okButton").gameObject);
            Tap<ChampionshipRoundResultPopUpWindowController>(Field<ExtendedButton>(popUp, sold ? "_closeButton" : "_okButton").gameObject);

            // Neither path may move the pop-up time that was already due before the match.
            Assert.Equal(due, model.User.NextNewsPopUpTime);
        }

        [Fact]
        public void GoToNewsOnTheUnreadNewsPopUpClearsAndSavesTheUnread()
        {
            var model = StartWithUnreadNewsDue();
            // With the pop-up time set to the current game time, updating to that time must open
            // the unread-news pop-up as the newest window.
            MonoSingleton<MainSingletonController>.Instance.UpdateTime(model.User.CurrentGameTime);
            EngineLoop.Run(0.5f);

            var popUp = (UnreadNewsPopUpWindowController) PopUpController.Instance.ActiveWindows.Last().PopUp;
            Tap<NewsWindowController>(Field<ExtendedButton>(popUp, "_goToNewsButton").gameObject);

            Assert.Equal("0", Field<TextMeshProUGUI>(Field<NewsCountIndicator>(TopPanel(), "_newsCountIndicator"), "_count").text);
            // Start reloads the saved game, showing that the cleared unread list was saved and not
            // only displayed.
            Assert.Empty(Start().UserNews.UnreadNews);
        }

        [Fact]
        public void MusicAndEffectsTurnedOffInSettingsStayOffAfterARestart()
        {
            StartGame();
            var window = Tap<SettingsWindowController>(Field<ExtendedButton>(TopPanel(), "_homeSettingsButton").gameObject);

            // Both taps must land; since music and effects each end up off, one tap is expected to
            // turn each of them off.
            foreach (var toggle in new[] { "_musicToggle", "_soundEffectsToggle" })
                Assert.True(TouchScreen.Tap(Field<ExtendedButton>(Field<SettingsToggle>(window, toggle), "_button").gameObject));
            EngineLoop.Run(0.5f);
            Assert.False(MonoSingleton<AppController>.Instance.Model.Settings.MusicEnabled);

            StartGame();
            Assert.False(MonoSingleton<AppController>.Instance.Model.Settings.MusicEnabled);
            // After the restart, the SoundManager must also follow the saved settings, not only
            // the model.
            Assert.False(MonoSingleton<SoundManager>.Instance.IsBackgroundMusicEnabled);
            Assert.False(MonoSingleton<SoundManager>.Instance.IsSoundEffectEnabled);
        }

        [Fact]
        public void ConfirmedResetStartsANewGame()
        {
            StartGame();
            var oldModel = MonoSingleton<AppController>.Instance.Model;
            // A balance no new game starts with, so a reset that merely reloaded the old save
            // would fail the balance check below.
            oldModel.User.Money += 12345;
            oldModel.User.SetChanged();
            var settings = Tap<SettingsWindowController>(Field<ExtendedButton>(TopPanel(), "_homeSettingsButton").gameObject);

            var verification = Tap<GameResetVerificationPopUpWindowController>(Field<ExtendedButton>(settings, "_reset").gameObject);
            Assert.True(TouchScreen.Tap(Field<ExtendedButton>(verification, "_yesButton").gameObject));
            // Two seconds of engine time let the reset begin before the test waits for the main
            // screen to return.
            EngineLoop.Run(2f);
            RunUntilMainScreen();

            var newModel = MonoSingleton<AppController>.Instance.Model;
            // A different model object, a different team id and the starting balance together show
            // that the game was replaced, not reloaded.
            Assert.NotSame(oldModel, newModel);
            Assert.NotEqual(oldModel.Team.Id, newModel.Team.Id);
            Assert.Equal(AppConfig.General.StartingBalance, newModel.User.Money);
        }

        /// <summary>
        /// A game past its tutorial with as many unread news as bring their pop-up, which is due.
        /// </summary>
        private static UpdatedAppModel StartWithUnreadNewsDue()
        {
            // Saves a model marked as past its tutorial before starting, so the started game
            // begins past it.
            new UpdatedAppModel { TutorialFinished = true }.Save();
            var model = Start();
            // Logs as many random news items as the configured threshold, then makes the pop-up
            // due at the current game time.
            for (var i = 0; i < AppConfig.News.UnreadNewsThreshold; i++)
            {
                NewsService.LogNews(NewsEventType.RandomNews);
            }
            model.User.NextNewsPopUpTime = model.User.CurrentGameTime;
            return model;
        }

        private static MainScreenController StartGame()
        {
            // Resets the engine loop first, so a second call within one test starts over from the
            // loading screen like a fresh launch.
            EngineLoop.Reset();
            UIManager.Load(typeof(LoadingScreenSceneController));
            return RunUntilMainScreen();
        }
    }
}
