/*
 * Runs the tactical drag mini-game inside the match mini-game frame. When the game starts,
 * OnMiniGameStart picks a player count and a time limit for that count, then spawns one random
 * target and one player per slot. OnUpdate counts the time down while _isRunning is set. Each drop
 * is checked in OnPlayerMoved_Handler, and EndMiniGame stops everything and reports to the base
 * FinishMiniGame: a goal when every player is placed, a miss when time reaches zero. Clearing
 * _isRunning first keeps the two endings from both firing.
 */
using System.Collections.Generic;
using FootbalTycoon.Configs;
using FootbalTycoon.UI.Game.Components.Windows.MatchMiniGameWindow;
using FootbalTycoon.UI.Game.Components.Windows.MovePlayersMiniGameWindow.Components;
using SyroLio.Core;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.MovePlayersMiniGameWindow
{
  /// <summary>
  /// Tactical move: each player is dragged onto his marked position before the time runs out.
  /// All of them in place is a goal. The player count, the time for that count and how near a
  /// position counts come from MovePlayerMiniGameConfig.
  /// </summary>
  public sealed class MovePlayersMiniGameWindowController : MatchMiniGameWindowController<MovePlayersMiniGameWindowController>
  {
    [SerializeField]
    private RectTransform _field;
    [SerializeField]
    private MovePlayerMiniGameController _playerPrefab;
    [SerializeField]
    private GameObject _positionPrefab;
    [SerializeField]
    private Text _timerText;

    private float _leftBorder = -400f;
    private float _rightBorder = 400f;
    private float _playersY;
    private float _positionsMinY = 300f;
    private float _positionsMaxY = 800f;

    private readonly List<MovePlayerMiniGameController> _players = new List<MovePlayerMiniGameController>();
    private int _placedCount;
    private float _timeLeft;
    private bool _isRunning;

    protected override string RuleText => AppConfig.Texts.MiniGameWindows.MovePlayersText;

    protected override void OnPopUpStart(object[] args)
    {
      base.OnPopUpStart(args);
      _timerText.gameObject.SetActive(false);
    }

    protected override void OnMiniGameStart()
    {
      ConfigMovePlayerInfo config = AppConfig.Match.MovePlayerMiniGameConfig;
      // The count is drawn evenly from the config list, and countMap must hold an entry for it.
      // The time is a random float within that entry's Min to Max range.
      int count = config.playerCount[Random.Range(0, config.playerCount.Count)];
      _timeLeft = Random.Range(config.countMap[count].Min, config.countMap[count].Max);

      // The players stand in a row at the bottom, each marked position somewhere up the field.
      for (int i = 0; i < count; i++)
      {
        GameObject position = Instantiate(_positionPrefab, _field);
        position.name = "Position" + (i + 1);
        // Targets fall anywhere from x -400 to 400 and y 300 to 800 on the field; nothing keeps
        // two targets apart.
        position.transform.localPosition = new Vector2(Random.Range(_leftBorder, _rightBorder),
          Random.Range(_positionsMinY, _positionsMaxY));

        MovePlayerMiniGameController player = Instantiate(_playerPrefab, _field);
        player.name = "Player" + (i + 1);
        // Players are spread evenly across the row. With 4 players the fractions 0.125, 0.375,
        // 0.625 and 0.875 give x -300, -100, 100 and 300, on the row at _playersY, which this
        // class leaves at 0.
        player.transform.localPosition = new Vector2(Mathf.Lerp(_leftBorder, _rightBorder, (i + 0.5f) / count), _playersY);
        player.Target = position;
        player.OnPlayerMoved += OnPlayerMoved_Handler;
        _players.Add(player);
      }

      _placedCount = 0;
      _timerText.gameObject.SetActive(true);
      _isRunning = true;
    }

    protected override void OnUpdate()
    {
      base.OnUpdate();

      if (!_isRunning)
      {
        return;
      }

      _timeLeft -= Time.deltaTime;
      // The label is formatted to one decimal and never shows less than 0.0.
      _timerText.text = Mathf.Max(_timeLeft, 0f).ToString("0.0");
      // EndMiniGame clears _isRunning, so the timeout path runs only once.
      if (_timeLeft <= 0f)
      {
        EndMiniGame(false);
      }
    }

    /// <summary>
    /// A player dropped within the config distance of his position snaps onto it and stays.
    /// </summary>
    private void OnPlayerMoved_Handler(Vector3 localPosition, MovePlayerMiniGameController player)
    {
      Vector3 target = player.Target.transform.localPosition;
      // Drops that arrive after the game has ended, or that land farther than the config distance
      // from the target, are ignored here.
      if (!_isRunning || Vector2.Distance(localPosition, target) > AppConfig.Match.MovePlayerMiniGameConfig.distance)
      {
        return;
      }

      player.transform.localPosition = target;
      // A snapped player's controller is disabled, and _placedCount rises once for each snap.
      player.enabled = false;
      _placedCount++;
      MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.MiniGameTacticMovePosition, false);
      // Example: with 3 players, the third successful snap ends the game as a goal.
      if (_placedCount == _players.Count)
      {
        EndMiniGame(true);
      }
    }

    private void EndMiniGame(bool isGoal)
    {
      _isRunning = false;
      foreach (MovePlayerMiniGameController player in _players)
      {
        player.enabled = false;
      }

      // The kick sound plays for both outcomes; a miss adds the miss sound, passed 0.2 as its
      // extra argument.
      MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.BallKick, false);
      if (!isGoal)
      {
        MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.MissGoal, 0.2f, false);
      }

      // isGoal is passed both as the result and as the last argument, together with the base
      // goal-or-miss animation for that outcome.
      FinishMiniGame(isGoal, GoalOrMissAnimation(isGoal), isGoal);
    }
  }
}
