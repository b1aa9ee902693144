/*
 * Plays back a finished match as a timed feed of events in a table and updates the score as goal
 * rows appear. Some rows open interactive mini-game popups. When the model is applied, two random
 * mini-game events and one card or injury event are inserted into the match. UpdateEvents then
 * reveals one row per call and schedules itself again, either after a delay or once a mini-game
 * window reports that it has finished. A goal scored in a mini-game is inserted as the next row,
 * so the same counting step picks it up. After the last row, the continue button appears, an
 * interstitial ad may be shown, and continuing hands control to the round result screens.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using FootbalTycoon.Components;
using FootbalTycoon.Components.Flurry;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Components.Table;
using FootbalTycoon.UI.Game.Components.PopUps.AppReviewPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.LoaderPopUp;
using FootbalTycoon.UI.Game.Components.Windows.BallMiniGameWindow;
using FootbalTycoon.UI.Game.Components.Windows.DynamicMiniGameWindow;
using FootbalTycoon.UI.Game.Components.Windows.FientMiniGameWindow;
using FootbalTycoon.UI.Game.Components.Windows.GamePreparationWindow;
using FootbalTycoon.UI.Game.Components.Windows.GameResultWindow.MatchEventsTable;
using FootbalTycoon.UI.Game.Components.Windows.MiniGamesAnimationWindow;
using FootbalTycoon.UI.Game.Components.Windows.MovePlayersMiniGameWindow;
using FootbalTycoon.UI.Game.Components.Windows.OneOnOneMiniGameWindow;
using FootbalTycoon.UI.Game.Components.Windows.PenaltyForMeMiniGameWindow;
using FootbalTycoon.UI.Game.Components.Windows.PenaltyMiniGameWindow;
using FootbalTycoon.UI.Game.Components.Windows.StaticMiniGameWindow;
using FootbalTycoon.UI.Game.Components.Windows.TackleMiniGameWindow;
using FootbalTycoon.UI.Game.Components.Windows.ThrowInMiniGameWindow;
using FootbalTycoon.UI.Game.Components.Windows.TopPanelForMiniGameWindow;
using FootbalTycoon.UI.Game.Components.Windows.TwoSlidersMiniGamesWindow;
using LinqTools;
using SyroLio.Ad.AdMob;
using SyroLio.Core;
using SyroLio.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace FootbalTycoon.UI.Game.Components.Windows.GameResultWindow
{
  /// <summary>
  /// Popup window whose model carries the match, the user's team, the running scores and the
  /// table's data provider. The data provider's AvailableModelsCount is the playback cursor: rows
  /// below it are visible, and the event at that index is the next one to reveal.
  /// </summary>
  public sealed class GameResultWindowController : PopUpWindowControllerWithModel<GameResultWindowModel>
  {
    [SerializeField] private FootbalTycoon.UI.Components.Table.Table _table;
    [SerializeField] private TextMeshProUGUI _caption;
    [SerializeField] private TextMeshProUGUI _homeTeamScore;
    [SerializeField] private TextMeshProUGUI _awayTeamScore;
    [SerializeField] private GameTeamController _homeTeam;
    [SerializeField] private GameTeamController _awayTeam;
    [SerializeField] private ExtendedButton _continueButton;
    [SerializeField] private TextMeshProUGUI _continueButtonText;
    /// <summary>
    /// Animators that OnPopUpStart starts in two groups, so the background runners do not move in
    /// step.
    /// </summary>
    [SerializeField] private List<Animator> _playerAnimatiors;

    /// <summary>
    /// Holds the score panel that a mini-game show method opens 0.5 seconds after its window. The
    /// matching finish handler closes whatever container this field holds, if it is not null.
    /// </summary>
    private PopUpWindowContainer _topPanelForMiniGameWindowContainer;
    private int _currentMiniGameIndex;
    private int _lastInsertedMatchEventIndex;
    private int _newMatchEventIndexOffset;
    /// <summary>
    /// Set when the popup starts, from the match result as seen by the user's team.
    /// OnContinueClicked reads it to decide whether the first review prompt may appear.
    /// </summary>
    private bool _isVictory;

    /// <summary>
    /// Picks the closing sound from the result type as seen from the user's team. Draw, Win and
    /// Loss each have an entry, so lookups with those three values find a sound.
    /// </summary>
    private readonly Dictionary<MatchResultType, SoundEffect> _soundByMatchResultType =
      new Dictionary<MatchResultType, SoundEffect>
      {
        { MatchResultType.Draw, SoundEffect.GameDraw },
        { MatchResultType.Win, SoundEffect.GameWon },
        { MatchResultType.Loss, SoundEffect.GameLost },
      };

    /// <summary>
    /// Runs once per controller, so the continue listener is added once. OnContinueClicked removes
    /// it again on the first tap.
    /// </summary>
    protected override void OnStart()
    {
      base.OnStart();

      // Sets the button caption from the text config; the button stays hidden until playback ends.
      _continueButtonText.text = AppConfig.Texts.GameResultScreen.ButtonCaption;
      _continueButton.PointerClick.AddListener(OnContinueClicked);
    }

    /// <summary>
    /// Runs each time the popup opens: it preloads the ad, switches audio to the match theme,
    /// records the outcome and starts the runner animations.
    /// </summary>
    protected override void OnPopUpStart(object[] args)
    {
      base.OnPopUpStart(args);

      // Loading the interstitial here, at the start, gives it the whole playback time to become
      // ready. UpdateEvents only shows the ad if it reports as loaded by then.
      MonoSingleton<AdMobController>.Instance.LoadInterstitial(AppConfig.Ads.AdMobAndroidInterstitialAdUnitId);
      MonoSingleton<SoundManager>.Instance.PlayMusic(MusicTheme.Match);
      MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.GameInProgress, false);
      // IsWinner is evaluated against the user's team. This result already includes any goals
      // inserted when the model was applied, because that step runs before the popup start.
      _isVictory = PopUpWindowModel.Match.MatchResult.IsWinner(PopUpWindowModel.Team);

      for (int i = 0; i < _playerAnimatiors.Count; i++)
      {
        // Even indices start running at once. Odd indices are disabled and started half a second
        // later, so the two groups of runners are out of phase.
        if (i % 2 == 0)
        {
          _playerAnimatiors[i].Play("Run");
          continue;
        }

        // A copy of the loop variable is needed because the for loop shares one i across
        // iterations. Without the copy, every delayed lambda would read the final value of i and
        // index past the list.
        int animatorIndex = i;
        _playerAnimatiors[i].enabled = false;
        // The false argument makes DOTween honour Time.timeScale, so this delay stretches or
        // pauses with the game clock.
        DOVirtual.DelayedCall(0.5f, () =>
        {
          _playerAnimatiors[animatorIndex].enabled = true;
          _playerAnimatiors[animatorIndex].Play("Run");
        }, false).Play();
      }
    }

    /// <summary>
    /// Restores the game music and empties the table so a later opening does not show stale rows.
    /// It also detaches the ad handlers in case the window closes while an interstitial
    /// subscription is still pending.
    /// </summary>
    protected override void OnClosed()
    {
      base.OnClosed();

      MonoSingleton<SoundManager>.Instance.PlayMusic(MusicTheme.Game);
      // Clearing the model and then reloading makes the table drop its cells instead of keeping
      // the rows of the last match.
      _table.Model = null;
      _table.ReloadTable();
      MonoSingleton<AdMobController>.Instance.InterstitialAdClicked -= AdMobController_Instance_InterstitialAdClicked;
      MonoSingleton<AdMobController>.Instance.InterstitialAdClosed -= AdMobController_Instance_InterstitialAdClosed;
    }

    /// <summary>
    /// Prepares a new playback: it mutates the match with generated events, resets the visible
    /// score, binds the table and schedules the first reveal.
    /// </summary>
    protected override void OnPopUpWindowModelApplied(GameResultWindowModel model)
    {
      base.OnPopUpWindowModelApplied(model);

      // A null model is passed when the window is cleared, so there is nothing to set up.
      if (model == null)
      {
        return;
      }

      // Mini-game events are inserted before the status event. The status event's random index is
      // therefore drawn from an event count that already includes both mini-game rows.
      GenerateEventsForMiniGames();
      GenerateStatusEvents();
      _caption.text = AppConfig.Texts.GameResultScreen.CaptionStart;
      _homeTeam.Model = model.Match.HomeTeam;
      _awayTeam.Model = model.Match.AwayTeam;
      // The score starts at 0:0 and rises only as UpdateEvents reveals goal rows, so it does not
      // show the final result at once.
      SetScore(0, 0);
      // The table reads rows from the model's data provider. Rows become visible as its
      // AvailableModelsCount grows.
      _table.Model = new TableModel(model.MatchEventsDataProvider, 1,
        typeof(MatchEventCompositeCell));
      // The short delay lets the table build its view before the first row is revealed and
      // scrolled to.
      ExecuteAfterDelay(0.1f, UpdateEvents);
      // The window stays non-interactive until playback and any interstitial are finished. The end
      // branch of UpdateEvents, the ad handlers or OnUpdate turn it back on.
      TweenableWindow.interactable = false;
      _continueButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Gives one random player of the user's team a red card, a yellow card or an injury. It
    /// inserts a matching row at a random position and saves the team with the changed status.
    /// </summary>
    private void GenerateStatusEvents()
    {
      // Unity's integer Random.Range excludes the maximum, so the index falls in 1 to
      // Events.Length - 1. The new row never lands before the first event. For example, with 12
      // events the index is one of 1 to 11.
      int randIndex = Random.Range(1, PopUpWindowModel.Match.MatchResult.Events.Length);
      float randomOutcome = MathUtil.random(0.0f, 1.0f);
      // True when the user's team is the home side. The card or injury row is attributed to that
      // side.
      bool isHomeTeam = UpdatedAppModel.Instance.Team == PopUpWindowModel.Match.HomeTeam;
      // The player is drawn once and used by whichever of the three branches below matches
      // randomOutcome.
      Player player = PopUpWindowModel.Team.GetRandomPlayer();

      // randomOutcome is one draw in [0, 1] that picks exactly one outcome. At or above 0.75 is a red
      // card (about 25%), 0.5 up to 0.75 is a yellow (about 25%), and below 0.5 is an injury
      // (about 50%).
      if (randomOutcome >= 0.75f)
      {
        // A straight red sets the status for the current round. The player then goes to the
        // reserve below.
        player.Status = new PlayerStatus(PlayerStatusType.Red, PopUpWindowModel.Round);

        // Collects every later event credited to the sent-off player. The red card row is then
        // inserted at randIndex, which pushes all events from randIndex onward behind it. The
        // player therefore appears in none of the rows that follow the card.
        List<MatchEvent> matchEvents = PopUpWindowModel.Match.MatchResult.Events
          .Where(x => x.PlayerName == player.ShortenedFullName && ArrayUtils.IndexOf(PopUpWindowModel.Match.MatchResult.Events, x) >= randIndex)
          .ToList();

        foreach (MatchEvent matchEvent in matchEvents)
        {
          if (matchEvent.PlayerName == player.ShortenedFullName)
          {
            // The candidate list is rebuilt for each reassigned event, and it excludes the
            // sent-off player, so the replacement name is never the same player.
            List<string> activePlayers = PopUpWindowModel.Team.GetScorablePlayers();
            activePlayers.Remove(player.ShortenedFullName);
            int replacementIndex = MathUtil.random(0, activePlayers.Count - 1);
            matchEvent.PlayerName = activePlayers[replacementIndex];
          }
        }

        // Sets the IsSlide5_2 flag and remembers the player, but only if IsSlide5_2SeasonShown is
        // still false. Later red cards in the same case leave the flag alone.
        if (!PopUpWindowModel.UserProfile.IsSlide5_2SeasonShown)
        {
          PopUpWindowModel.UserProfile.SlidePlayer = player;
          PopUpWindowModel.UserProfile.IsSlide5_2 = true;
        }

        // Inserted after the names are reassigned. Inserting first would shift the indices that
        // the filter above compares against randIndex.
        InsertMatchEventInTable(randIndex, MatchEventType.RedCard, isHomeTeam, true, player.ShortenedFullName);
        // Moves the sent-off player out of the active line-up through the main controller.
        MonoSingleton<MainSingletonController>.Instance.MoveToReserve(player);
      }

      // A yellow card in the 0.5 to 0.75 band. A player who already holds a yellow is upgraded to
      // a red status, but the row added to the table is still a YellowCard event.
      if (randomOutcome >= 0.5f && randomOutcome < 0.75f)
      {
        if (player.Status.StatusType == PlayerStatusType.Yellow)
        {
          player.Status = new PlayerStatus(PlayerStatusType.Red, PopUpWindowModel.Round);
        }
        else
        {
          player.Status = new PlayerStatus(PlayerStatusType.Yellow, PopUpWindowModel.Round);
        }

        // Unlike the red card branch, this does not reassign the player's later events and does
        // not move the player to the reserve.
        InsertMatchEventInTable(randIndex, MatchEventType.YellowCard, isHomeTeam, true, player.ShortenedFullName);
      }

      // Injury covers the lower half of the draw. It records the injury status for this round,
      // adds the row and may set the IsSlide5_1 flag.
      if (randomOutcome < 0.5f)
      {
        player.Status = new PlayerStatus(PlayerStatusType.Injury, PopUpWindowModel.Round);
        InsertMatchEventInTable(randIndex, MatchEventType.Injury, isHomeTeam, true, player.ShortenedFullName);

        if (!PopUpWindowModel.UserProfile.IsSlide5_1SeasonShown)
        {
          PopUpWindowModel.UserProfile.SlidePlayer = player;
          PopUpWindowModel.UserProfile.IsSlide5_1 = true;
        }
      }

      // Persists the status change to Documents storage. This runs once, after whichever branch
      // applied.
      PopUpWindowModel.Team.Save(StorageType.Documents);
    }

    /// <summary>
    /// Exactly two mini-game events are inserted per match. Each one is placed independently, so
    /// both may land at the same index.
    /// </summary>
    private void GenerateEventsForMiniGames()
    {
      for (int i = 0; i < 2; i++)
      {
        GenerateEventForMiniGame();
      }
    }

    /// <summary>
    /// Picks one mini-game event type in two stages and inserts it at a random index as a row
    /// without a player name. First a weighted group is chosen, then a type within it, and finally
    /// a 12-sided draw may swap in one of the goal mini-games.
    /// </summary>
    private void GenerateEventForMiniGame()
    {
      // The three configured group weights do not need to add up to 1; only their ratio matters.
      // For example, weights 2, 5 and 3 give a sum of 10, and the groups win 20%, 50% and 30% of
      // the time.
      float groupSum = (AppConfig.Match.MiniGameGroupProbability[0] + AppConfig.Match.MiniGameGroupProbability[1] +
                        AppConfig.Match.MiniGameGroupProbability[2]);

      // True when the user's team is the home side. Most mini-game rows are credited to that side.
      bool isForHomeTeam = UpdatedAppModel.Instance.Team == PopUpWindowModel.Match.HomeTeam;

      // Same range as the status event: 1 to Events.Length - 1, so the mini-game never comes
      // before the first event.
      int randIndex = Random.Range(1, PopUpWindowModel.Match.MatchResult.Events.Length);

      // The float overload of Random.Range includes both ends, so groupDraw lies in 0 to groupSum.
      // With weights 2, 5 and 3, a draw of 6.4 is above 2 and at most 7, so the second group is
      // chosen.
      float groupDraw = Random.Range(0, groupSum);

      // Fallback value, kept only if no group branch below matches.
      var miniGameEvent = new MatchEventToIndexInTableAsn(MatchEventType.TacticMove, isForHomeTeam, randIndex);

      // First group: one of four types, chosen evenly, because the integer Random.Range(0, 4)
      // yields 0 to 3.
      if (groupDraw <= AppConfig.Match.MiniGameGroupProbability[0])
      {
        switch (Random.Range(0, 4))
        {
          case 0:
            miniGameEvent = new MatchEventToIndexInTableAsn(MatchEventType.Penalty, isForHomeTeam, randIndex);
            break;
          case 1:
            // PenaltyForMe is credited to the opposing side. Its finish handler also credits any
            // goal to the opponent.
            miniGameEvent = new MatchEventToIndexInTableAsn(MatchEventType.PenaltyForMe, !isForHomeTeam, randIndex);
            break;
          case 2:
            miniGameEvent = new MatchEventToIndexInTableAsn(MatchEventType.Feint, isForHomeTeam, randIndex);
            break;
          case 3:
            miniGameEvent = new MatchEventToIndexInTableAsn(MatchEventType.Tackle, isForHomeTeam, randIndex);
            break;
        }
      }
      else if (groupDraw <= AppConfig.Match.MiniGameGroupProbability[0] +
               AppConfig.Match.MiniGameGroupProbability[1])
      {
        switch (Random.Range(0, 4))
        {
          case 0:
            miniGameEvent = new MatchEventToIndexInTableAsn(MatchEventType.CornerKick, isForHomeTeam, randIndex);
            break;
          case 1:
            miniGameEvent = new MatchEventToIndexInTableAsn(MatchEventType.FreeKick, isForHomeTeam, randIndex);
            break;
          case 2:
            miniGameEvent = new MatchEventToIndexInTableAsn(MatchEventType.BallPass, isForHomeTeam, randIndex);
            break;
          case 3:
            miniGameEvent = new MatchEventToIndexInTableAsn(MatchEventType.TacticMove, isForHomeTeam, randIndex);
            break;
        }
      }
      else if (groupDraw <= groupSum)
      {
        switch (Random.Range(0, 2))
        {
          case 0:
            miniGameEvent = new MatchEventToIndexInTableAsn(MatchEventType.ShootToScore, isForHomeTeam, randIndex);
            break;
          case 1:
            miniGameEvent = new MatchEventToIndexInTableAsn(MatchEventType.ThrowIn, isForHomeTeam, randIndex);
            break;
        }
      }

      // Draws 6 to 11 keep the group's mini-game, so half the mini-games are one of the goal
      // mini-games below.
      switch (Random.Range(0, 12))
      {
        case 0:
          miniGameEvent = new MatchEventToIndexInTableAsn(MatchEventType.DynamicGoal, isForHomeTeam, randIndex);
          break;
        case 1:
          miniGameEvent = new MatchEventToIndexInTableAsn(MatchEventType.ShootToScoreStaticGoal, isForHomeTeam, randIndex);
          break;
        case 2:
          miniGameEvent = new MatchEventToIndexInTableAsn(MatchEventType.PenaltyStaticGoal, isForHomeTeam, randIndex);
          break;
        case 3:
          miniGameEvent = new MatchEventToIndexInTableAsn(MatchEventType.FreeKickStaticGoal, isForHomeTeam, randIndex);
          break;
        case 4:
          miniGameEvent = new MatchEventToIndexInTableAsn(MatchEventType.CornerKickStaticGoal, isForHomeTeam, randIndex);
          break;
        case 5:
          miniGameEvent = new MatchEventToIndexInTableAsn(MatchEventType.OneOnOne, isForHomeTeam, randIndex);
          break;
      }

      // Only the type and side of the holder are used here; the index passed is randIndex. The row
      // is inserted without a player name.
      InsertMatchEventInTable(randIndex, miniGameEvent.MatchEventType, miniGameEvent.isForHomeTeam, false);
    }

    /// <summary>
    /// Left empty, so model changes after the window is open do not redraw anything. All setup
    /// happens in OnPopUpWindowModelApplied.
    /// </summary>
    protected override void OnPopUpWindowModelChanged(GameResultWindowModel model)
    {
    }

    /// <summary>
    /// Because the base method is not called, the Android back button has no effect while this
    /// window is open. Leaving is only possible through the continue button.
    /// </summary>
    protected override void OnAndroidBackButtonDown()
    {
    }

    /// <summary>
    /// Polls a flag on the model once per frame. When something sets AdWasClosedEventTriggered,
    /// this plays the result sound and re-enables the window.
    /// </summary>
    protected override void OnUpdate()
    {
      base.OnUpdate();

      if (PopUpWindowModel.AdWasClosedEventTriggered)
      {
        // The flag is cleared first, so the sound plays once per time the flag is set.
        PopUpWindowModel.AdWasClosedEventTriggered = false;
        MonoSingleton<SoundManager>.Instance.PlayEffect(
          _soundByMatchResultType[PopUpWindowModel.Match.MatchResult.GetMatchResultType(PopUpWindowModel.Team)],
          false);
        TweenableWindow.interactable = true;
      }
    }

    /// <summary>
    /// Reveals the next event, or finishes playback when every event is visible. Ordinary rows
    /// schedule the next call after an even share of the configured duration. Mini-game rows hand
    /// control to a mini-game window, whose finish handler calls this method again.
    /// </summary>
    private void UpdateEvents()
    {
      // The cursor, AvailableModelsCount, is compared with the live event count. Goals inserted
      // during playback extend the run automatically.
      if (PopUpWindowModel.MatchEventsDataProvider.AvailableModelsCount <
          PopUpWindowModel.Match.MatchResult.Events.Length)
      {
        // The event at the cursor is the first one not yet shown. The cursor itself is only
        // advanced further down, in the branch that is taken.
        var matchEvent = PopUpWindowModel.Match.MatchResult.Events[
          PopUpWindowModel.MatchEventsDataProvider.AvailableModelsCount];

        // Both recorded goals and goals won in mini-games raise the running score. They are
        // credited to the home side only when the event belongs to the home team.
        if (matchEvent.Type == MatchEventType.Goal || matchEvent.Type == MatchEventType.GoalInMiniGame)
        {
          if (matchEvent.IsTeamEvent(PopUpWindowModel.Match.HomeTeam))
          {
            PopUpWindowModel.HomeTeamScore++;
          }
          else
          {
            PopUpWindowModel.AwayTeamScore++;
          }
        }

        // The sound plays and the score updates before the row becomes visible. A goal row
        // therefore shows the new score while the row is added.
        PlayEffectForEvent(matchEvent);
        SetScore(PopUpWindowModel.HomeTeamScore, PopUpWindowModel.AwayTeamScore);

        // A mini-game row is revealed by StartMiniGame after a delay, not here. That is why this
        // branch neither advances the cursor nor schedules the next call.
        if (IsMiniGame(matchEvent.Type))
        {
          StartMiniGameAfterDelay(matchEvent.Type);
        }
        else
        {
          // Advance the cursor, rebuild the visible rows and scroll to normalized position zero,
          // which is the bottom-left corner of the scroll range.
          PopUpWindowModel.MatchEventsDataProvider.AvailableModelsCount++;
          _table.ReloadTable();
          _table.View.ScrollRect.normalizedPosition = Vector3.zero;

          // Spreads the configured duration over the events, with one extra share. For example, a
          // duration of 10 seconds with 19 events gives 10 / 20 = 0.5 seconds per row. Time spent
          // in mini-games comes on top of this.
          float delay = AppConfig.Match.GameResultDuration / (PopUpWindowModel.Match.MatchResult.Events.Length + 1);
          ExecuteAfterDelay(delay, UpdateEvents);
        }
      }
      else
      {
        // All events are visible: show the button and the closing caption. The window stays
        // non-interactive if an interstitial is shown below.
        _continueButton.gameObject.SetActive(true);
        _caption.text = AppConfig.Texts.GameResultScreen.CaptionEnd;

        // Only users who have not bought ad removal, and only when the preloaded ad reports as
        // ready, count towards an interstitial.
        if (!PopUpWindowModel.Settings.RemoveAdsPurchased && MonoSingleton<AdMobController>.Instance.IsInterstitialAdLoaded())
        {
          UpdatedAppModel model = MonoSingleton<AppController>.Instance.Model;
          // The counter rises once per eligible match result. An ad is shown when it reaches the
          // configured frequency, and the counter then resets to 0. With a frequency of 3, every
          // third eligible result shows an ad.
          if (++model.MatchResultInterstitialCounter >= AppConfig.Match.InterstitialFrequency)
          {
            MonoSingleton<AppController>.Instance.Model.MatchResultInterstitialCounter = 0;
            // The reset counter is saved before showing the ad, so the count is not lost if the
            // app stops during the ad.
            MonoSingleton<AppController>.Instance.Model.Save();
            MonoSingleton<SoundManager>.Instance.PauseMusic();
            MonoSingleton<AdMobController>.Instance.ShowInterstitial();
            MonoSingleton<AdMobController>.Instance.InterstitialAdClicked += AdMobController_Instance_InterstitialAdClicked;
            MonoSingleton<AdMobController>.Instance.InterstitialAdClosed += AdMobController_Instance_InterstitialAdClosed;
            // Returns while the ad is up. The window becomes interactive and the result sound
            // plays from the clicked or closed handler instead.
            return;
          }
        }

        // No ad this time: enable the window and play the result sound right away.
        TweenableWindow.interactable = true;
        MonoSingleton<SoundManager>.Instance.PlayEffect(
          _soundByMatchResultType[PopUpWindowModel.Match.MatchResult.GetMatchResultType(PopUpWindowModel.Team)], 0.1f,
          false);
      }
    }

    /// <summary>
    /// Plays the sound for a revealed event. Goal and substitution sounds play only for the user's
    /// team. Stoppages play a whistle and then crowd booing, a red card uses the red card booing,
    /// and the end of each half plays the game end sound. The other types listed here play nothing.
    /// </summary>
    private void PlayEffectForEvent(MatchEvent matchEvent)
    {
      switch (matchEvent.Type)
      {
        // Team is compared with the user's team from the app model, so goals by the opponent play
        // no celebration.
        case MatchEventType.Goal:
          if (matchEvent.Team == UpdatedAppModel.Instance.Team)
          {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.GoalCelebration, false);
          }
          break;

        case MatchEventType.Substitute:
          if (matchEvent.Team == UpdatedAppModel.Instance.Team)
          {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.Subtitute, false);
          }
          break;

        // Penalty, PenaltyForMe, FreeKick, CornerKick, BallPass, Injury and YellowCard share the
        // same whistle and booing pair.
        case MatchEventType.Penalty:
          MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.WhistleForInjury, false);
          MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.CrowdBooing, 0.1f, false);
          break;

        case MatchEventType.PenaltyForMe:
          MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.WhistleForInjury, false);
          MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.CrowdBooing, 0.1f, false);
          break;

        case MatchEventType.FreeKick:
          MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.WhistleForInjury, false);
          MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.CrowdBooing, 0.1f, false);
          break;

        case MatchEventType.CornerKick:
          MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.WhistleForInjury, false);
          MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.CrowdBooing, 0.1f, false);
          break;

        case MatchEventType.Feint:
          break;

        case MatchEventType.BallPass:
          MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.WhistleForInjury, false);
          MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.CrowdBooing, 0.1f, false);
          break;

        case MatchEventType.ShootToScore:
          break;

        case MatchEventType.GameStart:
          break;

        case MatchEventType.GameFinish:
          MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.GameEnd, false);
          break;

        case MatchEventType.HalfTime:
          MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.GameEnd, false);
          break;

        // Goals won in a mini-game play no sound here.
        case MatchEventType.GoalInMiniGame:
          break;

        case MatchEventType.TacticMove:
          break;

        case MatchEventType.Tackle:
          break;

        case MatchEventType.Injury:
          MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.WhistleForInjury, false);
          MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.CrowdBooing, 0.1f, false);
          break;

        case MatchEventType.YellowCard:
          MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.WhistleForInjury, false);
          MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.CrowdBooing, 0.1f, false);
          break;

        case MatchEventType.RedCard:
          MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.WhistleForInjury, false);
          MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.CrowdBooingRedCard, 0.1f, false);
          break;
      }
    }

    /// <summary>
    /// Lists the 16 event types that open a mini-game window. StartMiniGame has a case for each of
    /// them. A type added here without a case there would open no window, so no finish handler
    /// would call UpdateEvents and playback would stop.
    /// </summary>
    private bool IsMiniGame(MatchEventType matchEventType)
    {
      return matchEventType == MatchEventType.BallPass || matchEventType == MatchEventType.CornerKick ||
             matchEventType == MatchEventType.Feint ||
             matchEventType == MatchEventType.FreeKick || matchEventType == MatchEventType.ShootToScore ||
             matchEventType == MatchEventType.PenaltyForMe ||
             matchEventType == MatchEventType.Penalty || matchEventType == MatchEventType.TacticMove ||
             matchEventType == MatchEventType.Tackle || matchEventType == MatchEventType.ThrowIn ||
             matchEventType == MatchEventType.DynamicGoal
             || matchEventType == MatchEventType.ShootToScoreStaticGoal || matchEventType == MatchEventType.PenaltyStaticGoal
             || matchEventType == MatchEventType.FreeKickStaticGoal
             || matchEventType == MatchEventType.CornerKickStaticGoal || matchEventType == MatchEventType.OneOnOne;
    }

    /// <summary>
    /// Runs when the interstitial is dismissed. It resumes the paused music, detaches both ad
    /// handlers so only one of them runs, logs the impression as not clicked and then finishes the
    /// end-of-playback work that UpdateEvents skipped.
    /// </summary>
    private void AdMobController_Instance_InterstitialAdClosed()
    {
      MonoSingleton<SoundManager>.Instance.ContinueMusic();
      // Both handlers are removed here and in the clicked handler, so whichever fires first stops
      // the other from running as well.
      MonoSingleton<AdMobController>.Instance.InterstitialAdClicked -= AdMobController_Instance_InterstitialAdClicked;
      MonoSingleton<AdMobController>.Instance.InterstitialAdClosed -= AdMobController_Instance_InterstitialAdClosed;

      // The final argument is whether the ad was clicked; here it is false.
      MonoSingleton<FlurryController>.Instance.LogAdServed(
        AdProviderType.AdMob, AdScreenType.Match, false);
      MonoSingleton<SoundManager>.Instance.PlayEffect(
        _soundByMatchResultType[PopUpWindowModel.Match.MatchResult.GetMatchResultType(PopUpWindowModel.Team)], false);
      TweenableWindow.interactable = true;
    }

    /// <summary>
    /// Same as the closed handler, but it logs the impression as clicked.
    /// </summary>
    private void AdMobController_Instance_InterstitialAdClicked()
    {
      MonoSingleton<SoundManager>.Instance.ContinueMusic();
      MonoSingleton<AdMobController>.Instance.InterstitialAdClicked -= AdMobController_Instance_InterstitialAdClicked;
      MonoSingleton<AdMobController>.Instance.InterstitialAdClosed -= AdMobController_Instance_InterstitialAdClosed;

      MonoSingleton<FlurryController>.Instance.LogAdServed(
        AdProviderType.AdMob, AdScreenType.Match, true);
      MonoSingleton<SoundManager>.Instance.PlayEffect(
        _soundByMatchResultType[PopUpWindowModel.Match.MatchResult.GetMatchResultType(PopUpWindowModel.Team)], false);
      TweenableWindow.interactable = true;
    }

    /// <summary>
    /// Leaves the result window through a loader overlay. The loader's callback records the round
    /// result and opens either the app review prompt or the match results windows, then closes the
    /// loader 0.2 seconds later.
    /// </summary>
    private void OnContinueClicked()
    {
      // Removing the listener makes repeated taps while the loader opens do nothing.
      _continueButton.PointerClick.RemoveListener(OnContinueClicked);
      MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick, false);

      // Declared first so the lambda below can capture it. By the time the callback closes the
      // loader, the variable holds the container returned by CreateOverlayWindowWithModel.
      PopUpWindowContainer loader = null;

      loader = MonoSingleton<PopUpController>.Instance.CreateOverlayWindowWithModel<LoaderPopUpWindowController>(
        LoaderPopUpWindowModel.CreateLoaderPopUpWindowModel(
          () =>
          {
            // The round result is updated before any follow-up window opens.
            MonoSingleton<MainSingletonController>.Instance.UpdateCurrentRoundResult();
            // && binds tighter than ||, so the prompt appears in two cases. The first is a victory
            // once enough whole days have passed since install and the first review has not been
            // shown. The second is enough whole days since the last review date, regardless of the
            // outcome. TimeSpan.Days truncates, so 2 days and 23 hours counts as 2.
            if (_isVictory && DateTime.UtcNow.Subtract(UpdatedAppModel.Instance.AppReviewData.InstallDate).Days >= AppConfig.Review.DaysUntilFirstReviewAvailable && !UpdatedAppModel.Instance.AppReviewData.FirstReviewShown || DateTime.UtcNow.Subtract(UpdatedAppModel.Instance.AppReviewData.LastReviewDate).Days >= AppConfig.Review.DaysUntilSecondReviewAvailable)
            {
              MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<AppReviewPopUpWindowController>(UpdatedAppModel.Instance.AppReviewData);
            }
            else
            {
              MonoSingleton<MainSingletonController>.Instance.ShowMatchResultsWindows();
            }

            // Closes the loader shortly after the next window is requested, so that window is
            // already under way when the overlay goes.
            ExecuteAfterDelay(0.2f, () =>
            {
              loader.PopUp.Close();
            });
          }));
    }

    /// <summary>
    /// Writes both scores as plain integers into the header texts.
    /// </summary>
    private void SetScore(int homeTeamScore, int awayTeamScore)
    {
      _homeTeamScore.text = homeTeamScore.ToString();
      _awayTeamScore.text = awayTeamScore.ToString();
    }

    /// <summary>
    /// Waits 0.6 seconds, following the time scale, after the mini-game row's sound and score
    /// update, then reveals the row and opens the game.
    /// </summary>
    private void StartMiniGameAfterDelay(MatchEventType matchEventType)
    {
      DOVirtual.DelayedCall(0.6f, () =>
      {
        StartMiniGame(matchEventType);
      }, false).Play();
    }

    /// <summary>
    /// Makes the mini-game row visible, then opens the matching window 0.8 seconds later. The
    /// finish handlers rely on the cursor already pointing past this row.
    /// </summary>
    private void StartMiniGame(MatchEventType matchEventType)
    {
      // The cursor is advanced here and not in UpdateEvents, so the row only appears after the
      // 0.6-second pause.
      PopUpWindowModel.MatchEventsDataProvider.AvailableModelsCount++;
      _table.ReloadTable();
      _table.View.ScrollRect.normalizedPosition = Vector3.zero;

      // The switch covers every type for which IsMiniGame returns true. Each Show method attaches
      // a finish handler that resumes playback.
      DOVirtual.DelayedCall(0.8f, () =>
      {
        switch (matchEventType)
        {
          case MatchEventType.CornerKick:
            ShowRandomTwoSlidersMiniGamesWindow(TwoSlidersMiniGamesWindowController.EMiniGameType.CornerKick);
            break;
          case MatchEventType.FreeKick:
            ShowRandomTwoSlidersMiniGamesWindow(TwoSlidersMiniGamesWindowController.EMiniGameType.FreeKick);
            break;
          case MatchEventType.BallPass:
            ShowRandomTwoSlidersMiniGamesWindow(TwoSlidersMiniGamesWindowController.EMiniGameType.Pass);
            break;
          case MatchEventType.Feint:
            ShowFeintMiniGamesWindow();
            break;
          case MatchEventType.ShootToScore:
            ShowBallMiniGamesWindow();
            break;
          case MatchEventType.Penalty:
            ShowPenaltyMiniGamesWindow();
            break;
          case MatchEventType.PenaltyForMe:
            ShowPenaltyForMeMiniGamesWindow();
            break;
          case MatchEventType.TacticMove:
            ShowMovePlayersMiniGame();
            break;
          case MatchEventType.Tackle:
            ShowTackleMiniGameWindow();
            break;
          case MatchEventType.ThrowIn:
            ShowThrowInMiniGameWindow();
            break;
          case MatchEventType.DynamicGoal:
            ShowDynamicGoalMiniGameWindow();
            break;
          case MatchEventType.ShootToScoreStaticGoal:
            ShowShootToScoreStaticGoalMiniGameWindow();
            break;
          case MatchEventType.PenaltyStaticGoal:
            ShowPenaltyStaticGoalMiniGameWindow();
            break;
          case MatchEventType.FreeKickStaticGoal:
            ShowFreeKickStaticGoalMiniGameWindow();
            break;
          case MatchEventType.CornerKickStaticGoal:
            ShowCornerKickStaticGoalMiniGameWindow();
            break;
          case MatchEventType.OneOnOne:
            ShowOneOnOneMiniGameWindow();
            break;
        }
      }, false).Play();
    }

    /// <summary>
    /// Adds a GoalInMiniGame row with a player name for the given side.
    /// </summary>
    private void InsertGoalInTable(int index, bool isForHomeTeam)
    {
      InsertMatchEventInTable(index, MatchEventType.GoalInMiniGame, isForHomeTeam, true);
    }

    /// <summary>
    /// Inserts a new event into the match and a matching cell into the table's data provider at the
    /// same index, so both lists stay aligned. If the match may not end drawn and the result is now
    /// a draw, it adds a deciding goal.
    /// </summary>
    private void InsertMatchEventInTable(int index, MatchEventType matchEventType, bool isForHomeTeam,
      bool usePlayerName, string playerName = null)
    {
      Match match = PopUpWindowModel.Match;

      // The match creates the event, so the match result's event array and the result type
      // computed below include it from now on.
      var newEvent =
        PopUpWindowModel.Match.InsertNewEvent(index, matchEventType, isForHomeTeam, usePlayerName, playerName);

      // The cell model's flag is whether the event belongs to the user's team.
      PopUpWindowModel.MatchEventsDataProvider.InsertMatchEventCellModel(index,
        new MatchEventCellModel(newEvent, newEvent.IsTeamEvent(UpdatedAppModel.Instance.Team)));

      // A draw is the same from either side, so checking the away team's view is enough. For
      // example, inserting a goal that makes it 2:2 in a match where a draw is not possible
      // triggers the extra goal below.
      if (!match.DrawIsPossible && match.MatchResult.GetMatchResultType(match.AwayTeam) == MatchResultType.Draw)
      {
        // The winner of the deciding goal is a coin flip between home and away.
        bool isHomeTeamGoal = Random.Range(0, 2) == 0;
        // The goal is placed at index Events.Length - 1, the position of the current last event.
        // The recursive call runs the draw check again, and it stops once the result is no longer
        // a draw.
        InsertMatchEventInTable(match.MatchResult.Events.Length - 1, MatchEventType.Goal, isHomeTeamGoal,
          true);
      }
    }

    /// <summary>
    /// Every Show method with a top panel follows the same pattern. It creates the mini-game popup
    /// and attaches the finish handler either now or once the popup has loaded. It then opens the
    /// score panel 0.5 seconds later with the current scores and both teams.
    /// </summary>
    private void ShowFeintMiniGamesWindow()
    {
      FientMiniGameWindowController window = null;

      var windowContainer =
        MonoSingleton<PopUpController>.Instance.CreatePopUp<FientMiniGameWindowController>();

      // A container may be returned before its popup exists. When it is not loaded yet, the
      // handler is attached in the Loaded callback, because PopUp is only available then.
      if (windowContainer.IsLoaded)
      {
        window = (FientMiniGameWindowController)windowContainer.PopUp;
        window.OnFinished_Event += FientMiniGameWindow_OnFinished_Handler;
      }
      else
      {
        windowContainer.Loaded += () =>
        {
          window = (FientMiniGameWindowController)windowContainer.PopUp;
          window.OnFinished_Event += FientMiniGameWindow_OnFinished_Handler;
        };
      }

      // The score panel shows the running scores at this moment, so a goal scored inside the
      // mini-game is not reflected in it.
      DOVirtual.DelayedCall(0.5f, () =>
      {
        _topPanelForMiniGameWindowContainer =
          MonoSingleton<PopUpController>.Instance.CreatePopUp<TopPanelForMiniGameWindowController>(
            new TopPanelForMiniGameWindowController.ParamsClass(
              PopUpWindowModel.HomeTeamScore,
              PopUpWindowModel.AwayTeamScore,
              PopUpWindowModel.Match.HomeTeam,
              PopUpWindowModel.Match.AwayTeam
            ));
      }, false).Play();
    }

    /// <summary>
    /// Each finish handler follows this order. It detaches itself so the handler runs once for this
    /// window, closes the mini-game and the score panel, inserts a goal row if one was scored and
    /// schedules UpdateEvents 0.1 seconds later.
    /// </summary>
    private void FientMiniGameWindow_OnFinished_Handler(FientMiniGameWindowController window)
    {
      window.OnFinished_Event -= FientMiniGameWindow_OnFinished_Handler;
      window.Close();

      if (_topPanelForMiniGameWindowContainer != null)
      {
        _topPanelForMiniGameWindowContainer.PopUp.Close();
      }

      if (window.IsGoal)
      {
        // The cursor already points just past the mini-game row. Inserting at the cursor therefore
        // makes the goal the next event UpdateEvents reveals, and the score rises then. For
        // example, a mini-game shown as row 5 leaves the cursor at 6, and the goal is inserted at
        // index 6.
        InsertGoalInTable(PopUpWindowModel.MatchEventsDataProvider.AvailableModelsCount,
          UpdatedAppModel.Instance.Team == PopUpWindowModel.Match.HomeTeam);
      }

      // Resumes playback; this call is what continues the event feed after the mini-game.
      ExecuteAfterDelay(0.1f, UpdateEvents);
    }

    /// <summary>
    /// Opens the penalty mini-game with the score panel, using the shared pattern.
    /// </summary>
    private void ShowPenaltyMiniGamesWindow()
    {
      PenaltyMiniGameWindowController window = null;

      var windowContainer =
        MonoSingleton<PopUpController>.Instance.CreatePopUp<PenaltyMiniGameWindowController>();

      if (windowContainer.IsLoaded)
      {
        window = (PenaltyMiniGameWindowController)windowContainer.PopUp;
        window.OnFinished_Event += PenaltyMiniGameWindow_OnFinished_Handler;
      }
      else
      {
        windowContainer.Loaded += () =>
        {
          window = (PenaltyMiniGameWindowController)windowContainer.PopUp;
          window.OnFinished_Event += PenaltyMiniGameWindow_OnFinished_Handler;
        };
      }

      DOVirtual.DelayedCall(0.5f, () =>
      {
        _topPanelForMiniGameWindowContainer =
          MonoSingleton<PopUpController>.Instance.CreatePopUp<TopPanelForMiniGameWindowController>(
            new TopPanelForMiniGameWindowController.ParamsClass(
              PopUpWindowModel.HomeTeamScore,
              PopUpWindowModel.AwayTeamScore,
              PopUpWindowModel.Match.HomeTeam,
              PopUpWindowModel.Match.AwayTeam
            ));
      }, false).Play();
    }

    /// <summary>
    /// A penalty goal is credited to the user's team.
    /// </summary>
    private void PenaltyMiniGameWindow_OnFinished_Handler(PenaltyMiniGameWindowController window)
    {
      window.OnFinished_Event -= PenaltyMiniGameWindow_OnFinished_Handler;
      window.Close();

      if (_topPanelForMiniGameWindowContainer != null)
      {
        _topPanelForMiniGameWindowContainer.PopUp.Close();
      }

      if (window.IsGoal)
      {
        InsertGoalInTable(PopUpWindowModel.MatchEventsDataProvider.AvailableModelsCount,
          UpdatedAppModel.Instance.Team == PopUpWindowModel.Match.HomeTeam);
      }

      ExecuteAfterDelay(0.1f, UpdateEvents);
    }

    /// <summary>
    /// Opens the PenaltyForMe mini-game with the score panel, using the shared pattern.
    /// </summary>
    private void ShowPenaltyForMeMiniGamesWindow()
    {
      PenaltyForMeMiniGameWindowController window = null;

      var windowContainer =
        MonoSingleton<PopUpController>.Instance.CreatePopUp<PenaltyForMeMiniGameWindowController>();

      if (windowContainer.IsLoaded)
      {
        window = (PenaltyForMeMiniGameWindowController)windowContainer.PopUp;
        window.OnFinished_Event += PenaltyForMeMiniGameWindow_OnFinished_Handler;
      }
      else
      {
        windowContainer.Loaded += () =>
        {
          window = (PenaltyForMeMiniGameWindowController)windowContainer.PopUp;
          window.OnFinished_Event += PenaltyForMeMiniGameWindow_OnFinished_Handler;
        };
      }

      DOVirtual.DelayedCall(0.5f, () =>
      {
        _topPanelForMiniGameWindowContainer =
          MonoSingleton<PopUpController>.Instance.CreatePopUp<TopPanelForMiniGameWindowController>(
            new TopPanelForMiniGameWindowController.ParamsClass(
              PopUpWindowModel.HomeTeamScore,
              PopUpWindowModel.AwayTeamScore,
              PopUpWindowModel.Match.HomeTeam,
              PopUpWindowModel.Match.AwayTeam
            ));
      }, false).Play();
    }

    /// <summary>
    /// Finish handler for the PenaltyForMe mini-game.
    /// </summary>
    private void PenaltyForMeMiniGameWindow_OnFinished_Handler(PenaltyForMeMiniGameWindowController window)
    {
      window.OnFinished_Event -= PenaltyForMeMiniGameWindow_OnFinished_Handler;
      window.Close();

      if (_topPanelForMiniGameWindowContainer != null)
      {
        _topPanelForMiniGameWindowContainer.PopUp.Close();
      }

      if (window.IsGoal)
      {
        // The goal is credited to the opponent, matching the side that GenerateEventForMiniGame
        // gives this event type.
        InsertGoalInTable(PopUpWindowModel.MatchEventsDataProvider.AvailableModelsCount,
          !(UpdatedAppModel.Instance.Team == PopUpWindowModel.Match.HomeTeam));
      }

      ExecuteAfterDelay(0.1f, UpdateEvents);
    }

    /// <summary>
    /// A free kick first plays the injury animation, and the free kick game opens from that
    /// animation's finish handler. Corner kicks and passes go straight to the two-slider window.
    /// </summary>
    private void ShowRandomTwoSlidersMiniGamesWindow(
      TwoSlidersMiniGamesWindowController.EMiniGameType miniGameType)
    {
      if (miniGameType == TwoSlidersMiniGamesWindowController.EMiniGameType.FreeKick)
      {
        StartInjuryAnimation();
      }
      else
      {
        ShowTwoSlidersMiniGamesWindow(miniGameType);
      }
    }

    /// <summary>
    /// Opens the two-slider mini-game in the given mode, with the score panel.
    /// </summary>
    private void ShowTwoSlidersMiniGamesWindow(
      TwoSlidersMiniGamesWindowController.EMiniGameType miniGameType)
    {
      TwoSlidersMiniGamesWindowController window = null;

      // The mode travels in ParamsClass, so one window type serves corner kick, free kick and pass
      // rows.
      var windowContainer =
        MonoSingleton<PopUpController>.Instance.CreatePopUp<TwoSlidersMiniGamesWindowController>(
          new TwoSlidersMiniGamesWindowController.ParamsClass(miniGameType));

      if (
        windowContainer.IsLoaded)
      {
        window = (TwoSlidersMiniGamesWindowController)windowContainer.PopUp;
        window.OnFinished_Event += TwoSliderMiniGameWindow_OnFinished_Handler;
      }
      else
      {
        windowContainer.Loaded += () =>
        {
          window = (TwoSlidersMiniGamesWindowController)windowContainer.PopUp;
          window.OnFinished_Event += TwoSliderMiniGameWindow_OnFinished_Handler;
        };
      }

      DOVirtual.DelayedCall(0.5f, () =>
      {
        _topPanelForMiniGameWindowContainer =
          MonoSingleton<PopUpController>.Instance.CreatePopUp<TopPanelForMiniGameWindowController>(
            new TopPanelForMiniGameWindowController.ParamsClass(
              PopUpWindowModel.HomeTeamScore,
              PopUpWindowModel.AwayTeamScore,
              PopUpWindowModel.Match.HomeTeam,
              PopUpWindowModel.Match.AwayTeam
            ));
      }, false).Play();
    }

    /// <summary>
    /// One handler serves all three two-slider modes; a goal counts for the user's team.
    /// </summary>
    private void TwoSliderMiniGameWindow_OnFinished_Handler(TwoSlidersMiniGamesWindowController window)
    {
      window.OnFinished_Event -= TwoSliderMiniGameWindow_OnFinished_Handler;
      window.Close();

      if (_topPanelForMiniGameWindowContainer != null)
      {
        _topPanelForMiniGameWindowContainer.PopUp.Close();
      }

      if (window.IsGoal)
      {
        InsertGoalInTable(PopUpWindowModel.MatchEventsDataProvider.AvailableModelsCount,
          UpdatedAppModel.Instance.Team == PopUpWindowModel.Match.HomeTeam);
      }

      ExecuteAfterDelay(0.1f, UpdateEvents);
    }

    /// <summary>
    /// Plays the injury animation without a score panel. The free kick mini-game opens only after
    /// this animation reports that it has finished.
    /// </summary>
    private void StartInjuryAnimation()
    {
      MiniGamesAnimationWindowController animationWindow = null;

      var animationWindowContainer =
        MonoSingleton<PopUpController>.Instance.CreatePopUp<MiniGamesAnimationWindowController>(
          new MiniGamesAnimationWindowController.ParamsClass(MiniGamesAnimationWindowController
            .EMiniGameAnimationType.Injury, string.Empty));

      if (animationWindowContainer.IsLoaded)
      {
        animationWindow = (MiniGamesAnimationWindowController)animationWindowContainer.PopUp;
        animationWindow.OnFinished_Event += InjuryAnimationWindow_OnFinished_Handler;
      }
      else
      {
        animationWindowContainer.Loaded += () =>
        {
          animationWindow = (MiniGamesAnimationWindowController)animationWindowContainer.PopUp;
          animationWindow.OnFinished_Event += InjuryAnimationWindow_OnFinished_Handler;
        };
      }
    }

    /// <summary>
    /// Closes the animation and chains to the free kick mini-game, whose own finish handler later
    /// resumes playback.
    /// </summary>
    private void InjuryAnimationWindow_OnFinished_Handler(MiniGamesAnimationWindowController animationWindow)
    {
      animationWindow.OnFinished_Event -= InjuryAnimationWindow_OnFinished_Handler;
      animationWindow.Close();
      
      ShowTwoSlidersMiniGamesWindow(TwoSlidersMiniGamesWindowController.EMiniGameType.FreeKick);
    }

    /// <summary>
    /// The ball mini-game receives the user's team as its argument and also gets the score panel.
    /// </summary>
    private void ShowBallMiniGamesWindow()
    {
      BallMiniGameWindowController window = null;

      var windowContainer =
        MonoSingleton<PopUpController>.Instance.CreatePopUp<BallMiniGameWindowController>(PopUpWindowModel.Team);

      if (windowContainer.IsLoaded)
      {
        window = (BallMiniGameWindowController)windowContainer.PopUp;
        window.OnFinished_Event += BallMiniGameWindow_OnFinished_Handler;
      }
      else
      {
        windowContainer.Loaded += () =>
        {
          window = (BallMiniGameWindowController)windowContainer.PopUp;
          window.OnFinished_Event += BallMiniGameWindow_OnFinished_Handler;
        };
      }

      DOVirtual.DelayedCall(0.5f, () =>
      {
        _topPanelForMiniGameWindowContainer =
          MonoSingleton<PopUpController>.Instance.CreatePopUp<TopPanelForMiniGameWindowController>(
            new TopPanelForMiniGameWindowController.ParamsClass(
              PopUpWindowModel.HomeTeamScore,
              PopUpWindowModel.AwayTeamScore,
              PopUpWindowModel.Match.HomeTeam,
              PopUpWindowModel.Match.AwayTeam));
      }, false).Play();
    }

    /// <summary>
    /// Finish handler for the ball mini-game; a goal counts for the user's team.
    /// </summary>
    private void BallMiniGameWindow_OnFinished_Handler(BallMiniGameWindowController window)
    {
      window.OnFinished_Event -= BallMiniGameWindow_OnFinished_Handler;
      window.Close();

      if (_topPanelForMiniGameWindowContainer != null)
      {
        _topPanelForMiniGameWindowContainer.PopUp.Close();
      }

      if (window.IsGoal)
      {
        InsertGoalInTable(PopUpWindowModel.MatchEventsDataProvider.AvailableModelsCount,
          UpdatedAppModel.Instance.Team == PopUpWindowModel.Match.HomeTeam);
      }

      ExecuteAfterDelay(0.1f, UpdateEvents);
    }

    /// <summary>
    /// Opens the tactic move mini-game with the score panel.
    /// </summary>
    private void ShowMovePlayersMiniGame()
    {
      MovePlayersMiniGameWindowController window = null;

      var windowContainer =
        MonoSingleton<PopUpController>.Instance.CreatePopUp<MovePlayersMiniGameWindowController>();

      if (windowContainer.IsLoaded)
      {
        window = (MovePlayersMiniGameWindowController)windowContainer.PopUp;
        window.OnFinished_Event += MovePlayersMiniGameWindow_OnFinished_Handler;
      }
      else
      {
        windowContainer.Loaded += () =>
        {
          window = (MovePlayersMiniGameWindowController)windowContainer.PopUp;
          window.OnFinished_Event += MovePlayersMiniGameWindow_OnFinished_Handler;
        };
      }

      DOVirtual.DelayedCall(0.5f, () =>
      {
        _topPanelForMiniGameWindowContainer =
          MonoSingleton<PopUpController>.Instance.CreatePopUp<TopPanelForMiniGameWindowController>(
            new TopPanelForMiniGameWindowController.ParamsClass(
              PopUpWindowModel.HomeTeamScore,
              PopUpWindowModel.AwayTeamScore,
              PopUpWindowModel.Match.HomeTeam,
              PopUpWindowModel.Match.AwayTeam));
      }, false).Play();
    }

    /// <summary>
    /// Finish handler for the tactic move mini-game; a goal counts for the user's team.
    /// </summary>
    private void MovePlayersMiniGameWindow_OnFinished_Handler(MovePlayersMiniGameWindowController window)
    {
      window.OnFinished_Event -= MovePlayersMiniGameWindow_OnFinished_Handler;
      window.Close();

      if (_topPanelForMiniGameWindowContainer != null)
      {
        _topPanelForMiniGameWindowContainer.PopUp.Close();
      }

      if (window.IsGoal)
      {
        InsertGoalInTable(PopUpWindowModel.MatchEventsDataProvider.AvailableModelsCount,
          UpdatedAppModel.Instance.Team == PopUpWindowModel.Match.HomeTeam);
      }

      ExecuteAfterDelay(0.1f, UpdateEvents);
    }

    /// <summary>
    /// Opens the tackle mini-game with the score panel.
    /// </summary>
    private void ShowTackleMiniGameWindow()
    {
      TackleMiniGameWindowController window = null;

      var windowContainer =
        MonoSingleton<PopUpController>.Instance.CreatePopUp<TackleMiniGameWindowController>();

      if (windowContainer.IsLoaded)
      {
        window = (TackleMiniGameWindowController)windowContainer.PopUp;
        window.OnFinished_Event += TackleMiniGameWindow_OnFinished_Handler;
      }
      else
      {
        windowContainer.Loaded += () =>
        {
          window = (TackleMiniGameWindowController)windowContainer.PopUp;
          window.OnFinished_Event += TackleMiniGameWindow_OnFinished_Handler;
        };
      }

      DOVirtual.DelayedCall(0.5f, () =>
      {
        _topPanelForMiniGameWindowContainer =
          MonoSingleton<PopUpController>.Instance.CreatePopUp<TopPanelForMiniGameWindowController>(
            new TopPanelForMiniGameWindowController.ParamsClass(
              PopUpWindowModel.HomeTeamScore,
              PopUpWindowModel.AwayTeamScore,
              PopUpWindowModel.Match.HomeTeam,
              PopUpWindowModel.Match.AwayTeam));
      }, false).Play();
    }

    /// <summary>
    /// Finish handler for the tackle mini-game.
    /// </summary>
    private void TackleMiniGameWindow_OnFinished_Handler(TackleMiniGameWindowController window)
    {
      window.OnFinished_Event -= TackleMiniGameWindow_OnFinished_Handler;
      window.Close();

      if (_topPanelForMiniGameWindowContainer != null)
      {
        _topPanelForMiniGameWindowContainer.PopUp.Close();
      }

      if (window.IsGoal)
      {
        // As with PenaltyForMe, a goal here is credited to the opponent.
        InsertGoalInTable(PopUpWindowModel.MatchEventsDataProvider.AvailableModelsCount,
          !(UpdatedAppModel.Instance.Team == PopUpWindowModel.Match.HomeTeam));
      }

      ExecuteAfterDelay(0.1f, UpdateEvents);
    }

    /// <summary>
    /// Opens the throw-in mini-game with the score panel.
    /// </summary>
    private void ShowThrowInMiniGameWindow()
    {
      ThrowInMiniGameWindowController window = null;

      var windowContainer =
        MonoSingleton<PopUpController>.Instance.CreatePopUp<ThrowInMiniGameWindowController>();

      if (windowContainer.IsLoaded)
      {
        window = (ThrowInMiniGameWindowController)windowContainer.PopUp;
        window.OnFinished_Event += ThrowInMiniGameWindow_OnFinished_Handler;
      }
      else
      {
        windowContainer.Loaded += () =>
        {
          window = (ThrowInMiniGameWindowController)windowContainer.PopUp;
          window.OnFinished_Event += ThrowInMiniGameWindow_OnFinished_Handler;
        };
      }

      DOVirtual.DelayedCall(0.5f, () =>
      {
        _topPanelForMiniGameWindowContainer =
          MonoSingleton<PopUpController>.Instance.CreatePopUp<TopPanelForMiniGameWindowController>(
            new TopPanelForMiniGameWindowController.ParamsClass(
              PopUpWindowModel.HomeTeamScore,
              PopUpWindowModel.AwayTeamScore,
              PopUpWindowModel.Match.HomeTeam,
              PopUpWindowModel.Match.AwayTeam));
      }, false).Play();
    }

    /// <summary>
    /// Finish handler for the throw-in mini-game; a goal counts for the user's team.
    /// </summary>
    private void ThrowInMiniGameWindow_OnFinished_Handler(ThrowInMiniGameWindowController window)
    {
      window.OnFinished_Event -= ThrowInMiniGameWindow_OnFinished_Handler;
      window.Close();

      if (_topPanelForMiniGameWindowContainer != null)
      {
        _topPanelForMiniGameWindowContainer.PopUp.Close();
      }

      if (window.IsGoal)
      {
        InsertGoalInTable(PopUpWindowModel.MatchEventsDataProvider.AvailableModelsCount,
          UpdatedAppModel.Instance.Team == PopUpWindowModel.Match.HomeTeam);
      }

      ExecuteAfterDelay(0.1f, UpdateEvents);
    }

    /// <summary>
    /// Opens the dynamic goal mini-game with a ball coloured differently from the user's shirt.
    /// This method creates no score panel.
    /// </summary>
    private void ShowDynamicGoalMiniGameWindow()
    {
      DynamicMiniGameWindowController window = null;
      // Teams are compared by Id to pick the opponent's jersey.
      Jersey jersey =
        PopUpWindowModel.Team.Id == PopUpWindowModel.Match.HomeTeam.Id
          ? PopUpWindowModel.Match.AwayTeam.Jersey
          : PopUpWindowModel.Match.HomeTeam.Jersey;

      // By default the ball takes the opponent's back colour.
      Color ballColor = AppConfig.Colors.JerseyColors[jersey.BackColor.ColorIndex];

      // If that colour matches the user's back colour, the opponent's pattern colour is tried
      // instead.
      if (PopUpWindowModel.Team.Jersey.BackColor.ColorIndex == jersey.BackColor.ColorIndex)
      {
        // If the user's back colour also matches the opponent's pattern colour, a random palette
        // colour is chosen, excluding the user's back and pattern colours. For example, with the
        // user at back 2 and pattern 4, and the opponent at back 2 and pattern 2, the ball colour
        // comes from the palette without colours 2 and 4.
        if (PopUpWindowModel.Team.Jersey.BackColor.ColorIndex == jersey.PatternColor.ColorIndex)
        {
          List<Color> colors = AppConfig.Colors.JerseyColors.ToList();
          // List.Remove drops the first equal entry. If the user's back and pattern colours are
          // the same colour, only one entry is excluded.
          colors.Remove(AppConfig.Colors.JerseyColors[PopUpWindowModel.Team.Jersey.BackColor.ColorIndex]);
          colors.Remove(AppConfig.Colors.JerseyColors[PopUpWindowModel.Team.Jersey.PatternColor.ColorIndex]);
          ballColor = colors[MathUtil.random(0, colors.Count - 1)];
        }
        else
        {
          ballColor = AppConfig.Colors.JerseyColors[jersey.PatternColor.ColorIndex];
        }
      }

      // The dynamic window takes positional arguments: field type, the user's shirt colour and the
      // ball colour.
      var windowContainer =
        MonoSingleton<PopUpController>.Instance.CreatePopUp<DynamicMiniGameWindowController>(
          new object[]
          {
            PopUpWindowModel.FieldTypeId,
            AppConfig.Colors.JerseyColors[PopUpWindowModel.Team.Jersey.BackColor.ColorIndex],
            ballColor
          });

      if (windowContainer.IsLoaded)
      {
        window = (DynamicMiniGameWindowController)windowContainer.PopUp;
        window.OnFinished_Event += DynamicMiniGameWindow_OnFinished_Handler;
      }
      else
      {
        windowContainer.Loaded += () =>
        {
          window = (DynamicMiniGameWindowController)windowContainer.PopUp;
          window.OnFinished_Event += DynamicMiniGameWindow_OnFinished_Handler;
        };
      }
    }

    /// <summary>
    /// Besides the shared steps, it logs to Flurry whether the dynamic shot was scored, whatever
    /// the outcome.
    /// </summary>
    private void DynamicMiniGameWindow_OnFinished_Handler(DynamicMiniGameWindowController window)
    {
      window.OnFinished_Event -= DynamicMiniGameWindow_OnFinished_Handler;
      window.Close();

      if (_topPanelForMiniGameWindowContainer != null)
      {
        _topPanelForMiniGameWindowContainer.PopUp.Close();
      }

      if (window.IsGoal)
      {
        InsertGoalInTable(PopUpWindowModel.MatchEventsDataProvider.AvailableModelsCount,
          UpdatedAppModel.Instance.Team == PopUpWindowModel.Match.HomeTeam);
      }

      MonoSingleton<FlurryController>.Instance.LogDynamicShootToScore(window.IsGoal);

      ExecuteAfterDelay(0.1f, UpdateEvents);
    }

    /// <summary>
    /// Opens the static shoot-to-score game with the same ball colour choice as the dynamic goal.
    /// The model also carries the field type, the user's shirt colour, the game kind and the snow
    /// flag. No score panel is opened.
    /// </summary>
    private void ShowShootToScoreStaticGoalMiniGameWindow()
    {
      StaticMiniGameWindowController window = null;
      Jersey jersey =
        PopUpWindowModel.Team.Id == PopUpWindowModel.Match.HomeTeam.Id
          ? PopUpWindowModel.Match.AwayTeam.Jersey
          : PopUpWindowModel.Match.HomeTeam.Jersey;

      Color ballColor = AppConfig.Colors.JerseyColors[jersey.BackColor.ColorIndex];

      if (PopUpWindowModel.Team.Jersey.BackColor.ColorIndex == jersey.BackColor.ColorIndex)
      {
        if (PopUpWindowModel.Team.Jersey.BackColor.ColorIndex == jersey.PatternColor.ColorIndex)
        {
          List<Color> colors = AppConfig.Colors.JerseyColors.ToList();
          colors.Remove(AppConfig.Colors.JerseyColors[PopUpWindowModel.Team.Jersey.BackColor.ColorIndex]);
          colors.Remove(AppConfig.Colors.JerseyColors[PopUpWindowModel.Team.Jersey.PatternColor.ColorIndex]);
          ballColor = colors[MathUtil.random(0, colors.Count - 1)];
        }
        else
        {
          ballColor = AppConfig.Colors.JerseyColors[jersey.PatternColor.ColorIndex];
        }
      }

      // The controller type and StaticMiniGameType.ShootToScore together select this variant. The
      // handler below works with the base StaticMiniGameWindowController.
      var windowContainer =
        MonoSingleton<PopUpController>.Instance
          .CreatePopUpWithModel<ShootToScoreStaticMiniGameWindowController>(
            StaticMiniGameWindowModel.CreateStaticMiniGameWindowModel(
              PopUpWindowModel.FieldTypeId,
              AppConfig.Colors.JerseyColors[PopUpWindowModel.Team.Jersey.BackColor.ColorIndex],
              ballColor,
              StaticMiniGameType.ShootToScore,
              PopUpWindowModel.Snow));

      if (windowContainer.IsLoaded)
      {
        window = (StaticMiniGameWindowController)windowContainer.PopUp;
        window.OnFinished_Event += ShootToScoreStaticMiniGameWindow_OnFinished_Handler;
      }
      else
      {
        windowContainer.Loaded += () =>
        {
          window = (StaticMiniGameWindowController)windowContainer.PopUp;
          window.OnFinished_Event += ShootToScoreStaticMiniGameWindow_OnFinished_Handler;
        };
      }
    }

    /// <summary>
    /// Finish handler for the static shoot-to-score game; it also logs the outcome to Flurry.
    /// </summary>
    private void ShootToScoreStaticMiniGameWindow_OnFinished_Handler(StaticMiniGameWindowController window)
    {
      window.OnFinished_Event -= ShootToScoreStaticMiniGameWindow_OnFinished_Handler;
      window.Close();

      if (_topPanelForMiniGameWindowContainer != null)
      {
        _topPanelForMiniGameWindowContainer.PopUp.Close();
      }

      if (window.IsGoal)
      {
        InsertGoalInTable(PopUpWindowModel.MatchEventsDataProvider.AvailableModelsCount,
          UpdatedAppModel.Instance.Team == PopUpWindowModel.Match.HomeTeam);
      }

      MonoSingleton<FlurryController>.Instance.LogStaticShootToScore(window.IsGoal);

      ExecuteAfterDelay(0.1f, UpdateEvents);
    }

    /// <summary>
    /// Opens the static penalty game; the same ball colour rule applies and no score panel is
    /// opened.
    /// </summary>
    private void ShowPenaltyStaticGoalMiniGameWindow()
    {
      StaticMiniGameWindowController window = null;
      Jersey jersey =
        PopUpWindowModel.Team.Id == PopUpWindowModel.Match.HomeTeam.Id
          ? PopUpWindowModel.Match.AwayTeam.Jersey
          : PopUpWindowModel.Match.HomeTeam.Jersey;

      Color ballColor = AppConfig.Colors.JerseyColors[jersey.BackColor.ColorIndex];

      if (PopUpWindowModel.Team.Jersey.BackColor.ColorIndex == jersey.BackColor.ColorIndex)
      {
        if (PopUpWindowModel.Team.Jersey.BackColor.ColorIndex == jersey.PatternColor.ColorIndex)
        {
          List<Color> colors = AppConfig.Colors.JerseyColors.ToList();
          colors.Remove(AppConfig.Colors.JerseyColors[PopUpWindowModel.Team.Jersey.BackColor.ColorIndex]);
          colors.Remove(AppConfig.Colors.JerseyColors[PopUpWindowModel.Team.Jersey.PatternColor.ColorIndex]);
          ballColor = colors[MathUtil.random(0, colors.Count - 1)];
        }
        else
        {
          ballColor = AppConfig.Colors.JerseyColors[jersey.PatternColor.ColorIndex];
        }
      }

      var windowContainer =
        MonoSingleton<PopUpController>.Instance
          .CreatePopUpWithModel<PenaltyStaticMiniGameWindowController>(
            StaticMiniGameWindowModel.CreateStaticMiniGameWindowModel(
              PopUpWindowModel.FieldTypeId,
              AppConfig.Colors.JerseyColors[PopUpWindowModel.Team.Jersey.BackColor.ColorIndex],
              ballColor,
              StaticMiniGameType.Penalty,
              PopUpWindowModel.Snow));

      if (windowContainer.IsLoaded)
      {
        window = (StaticMiniGameWindowController)windowContainer.PopUp;
        window.OnFinished_Event += PenaltyStaticMiniGameWindow_OnFinished_Handler;
      }
      else
      {
        windowContainer.Loaded += () =>
        {
          window = (StaticMiniGameWindowController)windowContainer.PopUp;
          window.OnFinished_Event += PenaltyStaticMiniGameWindow_OnFinished_Handler;
        };
      }
    }

    /// <summary>
    /// Finish handler for the static penalty game; it logs the penalty outcome to Flurry.
    /// </summary>
    private void PenaltyStaticMiniGameWindow_OnFinished_Handler(StaticMiniGameWindowController window)
    {
      window.OnFinished_Event -= PenaltyStaticMiniGameWindow_OnFinished_Handler;
      window.Close();

      if (_topPanelForMiniGameWindowContainer != null)
      {
        _topPanelForMiniGameWindowContainer.PopUp.Close();
      }

      if (window.IsGoal)
      {
        InsertGoalInTable(PopUpWindowModel.MatchEventsDataProvider.AvailableModelsCount,
          UpdatedAppModel.Instance.Team == PopUpWindowModel.Match.HomeTeam);
      }

      MonoSingleton<FlurryController>.Instance.LogStaticPenalty(window.IsGoal);

      ExecuteAfterDelay(0.1f, UpdateEvents);
    }

    /// <summary>
    /// Opens the static free kick game; the same ball colour rule applies and no score panel is
    /// opened.
    /// </summary>
    private void ShowFreeKickStaticGoalMiniGameWindow()
    {
      StaticMiniGameWindowController window = null;
      Jersey jersey =
        PopUpWindowModel.Team.Id == PopUpWindowModel.Match.HomeTeam.Id
          ? PopUpWindowModel.Match.AwayTeam.Jersey
          : PopUpWindowModel.Match.HomeTeam.Jersey;

      Color ballColor = AppConfig.Colors.JerseyColors[jersey.BackColor.ColorIndex];

      if (PopUpWindowModel.Team.Jersey.BackColor.ColorIndex == jersey.BackColor.ColorIndex)
      {
        if (PopUpWindowModel.Team.Jersey.BackColor.ColorIndex == jersey.PatternColor.ColorIndex)
        {
          List<Color> colors = AppConfig.Colors.JerseyColors.ToList();
          colors.Remove(AppConfig.Colors.JerseyColors[PopUpWindowModel.Team.Jersey.BackColor.ColorIndex]);
          colors.Remove(AppConfig.Colors.JerseyColors[PopUpWindowModel.Team.Jersey.PatternColor.ColorIndex]);
          ballColor = colors[MathUtil.random(0, colors.Count - 1)];
        }
        else
        {
          ballColor = AppConfig.Colors.JerseyColors[jersey.PatternColor.ColorIndex];
        }
      }

      var windowContainer =
        MonoSingleton<PopUpController>.Instance
          .CreatePopUpWithModel<FreeKickStaticMiniGameWindowController>(
            StaticMiniGameWindowModel.CreateStaticMiniGameWindowModel(
              PopUpWindowModel.FieldTypeId,
              AppConfig.Colors.JerseyColors[PopUpWindowModel.Team.Jersey.BackColor.ColorIndex],
              ballColor,
              StaticMiniGameType.FreeKick,
              PopUpWindowModel.Snow));

      if (windowContainer.IsLoaded)
      {
        window = (StaticMiniGameWindowController)windowContainer.PopUp;
        window.OnFinished_Event += FreeKickStaticMiniGameWindow_OnFinished_Handler;
      }
      else
      {
        windowContainer.Loaded += () =>
        {
          window = (StaticMiniGameWindowController)windowContainer.PopUp;
          window.OnFinished_Event += FreeKickStaticMiniGameWindow_OnFinished_Handler;
        };
      }
    }

    /// <summary>
    /// Finish handler for the static free kick game; it logs the free kick outcome to Flurry.
    /// </summary>
    private void FreeKickStaticMiniGameWindow_OnFinished_Handler(StaticMiniGameWindowController window)
    {
      window.OnFinished_Event -= FreeKickStaticMiniGameWindow_OnFinished_Handler;
      window.Close();

      if (_topPanelForMiniGameWindowContainer != null)
      {
        _topPanelForMiniGameWindowContainer.PopUp.Close();
      }

      if (window.IsGoal)
      {
        InsertGoalInTable(PopUpWindowModel.MatchEventsDataProvider.AvailableModelsCount,
          UpdatedAppModel.Instance.Team == PopUpWindowModel.Match.HomeTeam);
      }

      MonoSingleton<FlurryController>.Instance.LogStaticFreeKick(window.IsGoal);

      ExecuteAfterDelay(0.1f, UpdateEvents);
    }

    /// <summary>
    /// Opens the static corner kick game; the same ball colour rule applies and no score panel is
    /// opened.
    /// </summary>
    private void ShowCornerKickStaticGoalMiniGameWindow()
    {
      StaticMiniGameWindowController window = null;
      Jersey jersey =
        PopUpWindowModel.Team.Id == PopUpWindowModel.Match.HomeTeam.Id
          ? PopUpWindowModel.Match.AwayTeam.Jersey
          : PopUpWindowModel.Match.HomeTeam.Jersey;

      Color ballColor = AppConfig.Colors.JerseyColors[jersey.BackColor.ColorIndex];

      if (PopUpWindowModel.Team.Jersey.BackColor.ColorIndex == jersey.BackColor.ColorIndex)
      {
        if (PopUpWindowModel.Team.Jersey.BackColor.ColorIndex == jersey.PatternColor.ColorIndex)
        {
          List<Color> colors = AppConfig.Colors.JerseyColors.ToList();
          colors.Remove(AppConfig.Colors.JerseyColors[PopUpWindowModel.Team.Jersey.BackColor.ColorIndex]);
          colors.Remove(AppConfig.Colors.JerseyColors[PopUpWindowModel.Team.Jersey.PatternColor.ColorIndex]);
          ballColor = colors[MathUtil.random(0, colors.Count - 1)];
        }
        else
        {
          ballColor = AppConfig.Colors.JerseyColors[jersey.PatternColor.ColorIndex];
        }
      }

      var windowContainer =
        MonoSingleton<PopUpController>.Instance
          .CreatePopUpWithModel<CornerKickStaticMiniGameWindowController>(
            StaticMiniGameWindowModel.CreateStaticMiniGameWindowModel(
              PopUpWindowModel.FieldTypeId,
              AppConfig.Colors.JerseyColors[PopUpWindowModel.Team.Jersey.BackColor.ColorIndex],
              ballColor,
              StaticMiniGameType.CornerKick,
              PopUpWindowModel.Snow));

      if (windowContainer.IsLoaded)
      {
        window = (StaticMiniGameWindowController)windowContainer.PopUp;
        window.OnFinished_Event += CornerKickStaticMiniGameWindow_OnFinished_Handler;
      }
      else
      {
        windowContainer.Loaded += () =>
        {
          window = (StaticMiniGameWindowController)windowContainer.PopUp;
          window.OnFinished_Event += CornerKickStaticMiniGameWindow_OnFinished_Handler;
        };
      }
    }

    /// <summary>
    /// Finish handler for the static corner kick game; it logs the corner outcome to Flurry.
    /// </summary>
    private void CornerKickStaticMiniGameWindow_OnFinished_Handler(StaticMiniGameWindowController window)
    {
      window.OnFinished_Event -= CornerKickStaticMiniGameWindow_OnFinished_Handler;
      window.Close();

      if (_topPanelForMiniGameWindowContainer != null)
      {
        _topPanelForMiniGameWindowContainer.PopUp.Close();
      }

      if (window.IsGoal)
      {
        InsertGoalInTable(PopUpWindowModel.MatchEventsDataProvider.AvailableModelsCount,
          UpdatedAppModel.Instance.Team == PopUpWindowModel.Match.HomeTeam);
      }

      MonoSingleton<FlurryController>.Instance.LogStaticCorner(window.IsGoal);

      ExecuteAfterDelay(0.1f, UpdateEvents);
    }

    /// <summary>
    /// Opens the one-on-one game with the same ball colour rule. Its model has no game kind
    /// argument, and no score panel is opened.
    /// </summary>
    private void ShowOneOnOneMiniGameWindow()
    {
      OneOnOneMiniGameWindowController window = null;
      Jersey jersey =
        PopUpWindowModel.Team.Id == PopUpWindowModel.Match.HomeTeam.Id
          ? PopUpWindowModel.Match.AwayTeam.Jersey
          : PopUpWindowModel.Match.HomeTeam.Jersey;

      Color ballColor = AppConfig.Colors.JerseyColors[jersey.BackColor.ColorIndex];

      if (PopUpWindowModel.Team.Jersey.BackColor.ColorIndex == jersey.BackColor.ColorIndex)
      {
        if (PopUpWindowModel.Team.Jersey.BackColor.ColorIndex == jersey.PatternColor.ColorIndex)
        {
          List<Color> colors = AppConfig.Colors.JerseyColors.ToList();
          colors.Remove(AppConfig.Colors.JerseyColors[PopUpWindowModel.Team.Jersey.BackColor.ColorIndex]);
          colors.Remove(AppConfig.Colors.JerseyColors[PopUpWindowModel.Team.Jersey.PatternColor.ColorIndex]);
          ballColor = colors[MathUtil.random(0, colors.Count - 1)];
        }
        else
        {
          ballColor = AppConfig.Colors.JerseyColors[jersey.PatternColor.ColorIndex];
        }
      }

      var windowContainer =
        MonoSingleton<PopUpController>.Instance
          .CreatePopUpWithModel<OneOnOneMiniGameWindowController>(
            OneOnOneMiniGameWindowModel.CreateOneOnOneMiniGameWindowModel(
              PopUpWindowModel.FieldTypeId,
              AppConfig.Colors.JerseyColors[PopUpWindowModel.Team.Jersey.BackColor.ColorIndex],
              ballColor,
              PopUpWindowModel.Snow));

      if (windowContainer.IsLoaded)
      {
        window = (OneOnOneMiniGameWindowController)windowContainer.PopUp;
        window.OnFinished_Event += OneOnOneMiniGameWindow_OnFinished_Handler;
      }
      else
      {
        windowContainer.Loaded += () =>
        {
          window = (OneOnOneMiniGameWindowController)windowContainer.PopUp;
          window.OnFinished_Event += OneOnOneMiniGameWindow_OnFinished_Handler;
        };
      }
    }

    /// <summary>
    /// Finish handler for the one-on-one game; a goal counts for the user's team, and the outcome
    /// is logged to Flurry.
    /// </summary>
    private void OneOnOneMiniGameWindow_OnFinished_Handler(OneOnOneMiniGameWindowController window)
    {
      window.OnFinished_Event -= OneOnOneMiniGameWindow_OnFinished_Handler;
      window.Close();

      if (_topPanelForMiniGameWindowContainer != null)
      {
        _topPanelForMiniGameWindowContainer.PopUp.Close();
      }

      if (window.IsGoal)
      {
        InsertGoalInTable(PopUpWindowModel.MatchEventsDataProvider.AvailableModelsCount,
          UpdatedAppModel.Instance.Team == PopUpWindowModel.Match.HomeTeam);
      }

      MonoSingleton<FlurryController>.Instance.LogDynamicOneOnOne(window.IsGoal);

      ExecuteAfterDelay(0.1f, UpdateEvents);
    }

    /// <summary>
    /// Holds a chosen mini-game event while GenerateEventForMiniGame settles its type, side and
    /// index before inserting it.
    /// </summary>
    public class MatchEventToIndexInTableAsn
    {
      public MatchEventType MatchEventType;
      /// <summary>
      /// True when the event belongs to the home side. For PenaltyForMe this is the opposite of the
      /// user's side.
      /// </summary>
      public bool isForHomeTeam;
      /// <summary>
      /// Copied from the constructor; the insert call in GenerateEventForMiniGame passes randIndex
      /// directly.
      /// </summary>
      public int Index;

      public MatchEventToIndexInTableAsn(MatchEventType matchEventType, bool isForHomeTeam, int index)
      {
        MatchEventType = matchEventType;
        this.isForHomeTeam = isForHomeTeam;
        Index = index;
      }
    }
  }
}
