using System;
using DG.Tweening;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.MatchMiniGameWindow;
using FootbalTycoon.UI.Game.Components.Windows.MiniGamesAnimationWindow;
using SyroLio.Core;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.PenaltyForMeMiniGameWindow
{
  /// <summary>
  /// Penalty against the user's team, who keeps goal: after a short wait an X shows where the shot
  /// goes. Tapping it before it disappears saves; otherwise the shot is in. IsGoal is an opponent
  /// goal.
  /// </summary>
  public sealed class PenaltyForMeMiniGameWindowController : MatchMiniGameWindowController<PenaltyForMeMiniGameWindowController>
  {
    [SerializeField]
    private ExtendedButton _target;

    /// <summary>
    /// The five spots of the penalty animations, named as they are, with the X's place in the goal.
    /// </summary>
    private readonly string[] _spots = { "UpLeft", "UpRight", "Middle", "DownLeft", "DownRight" };
    private readonly Vector2[] _spotPositions =
    {
      new Vector2(-250f, 150f),
      new Vector2(250f, 150f),
      new Vector2(0f, 75f),
      new Vector2(-250f, 0f),
      new Vector2(250f, 0f)
    };

    private int _spotIndex;
    private Tween _disappearTween;
    private Tween _shotTween;

    protected override string RuleText => AppConfig.Texts.MiniGameWindows.TapOnXAsFastAsYouCanText;

    protected override void OnPopUpStart(object[] args)
    {
      base.OnPopUpStart(args);
      _target.gameObject.SetActive(false);
    }

    protected override void OnMiniGameStart()
    {
      DOVirtual.DelayedCall(UnityEngine.Random.Range(1f, 2f), ShowTarget, false).Play();
    }

    /// <summary>
    /// The X stays for PenaltyForMeMiniGameDisappearSec; the shot is in PenaltyForMeMiniGameEndSec
    /// after it showed unless it was tapped.
    /// </summary>
    private void ShowTarget()
    {
      _spotIndex = UnityEngine.Random.Range(0, _spots.Length);
      _target.transform.localPosition = _spotPositions[_spotIndex];
      _target.gameObject.SetActive(true);
      TutorialText.text = AppConfig.Texts.MiniGameWindows.TapOnXNawText;
      MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.BallKick, false);
      _target.PointerDown.AddListener(OnTargetClicked_Handler);

      _disappearTween = DOVirtual.DelayedCall(AppConfig.Match.PenaltyForMeMiniGameDisappearSec, () =>
      {
        _target.PointerDown.RemoveListener(OnTargetClicked_Handler);
        _target.gameObject.SetActive(false);
      }, false).Play();
      _shotTween = DOVirtual.DelayedCall(AppConfig.Match.PenaltyForMeMiniGameEndSec, () => EndMiniGame(true), false).Play();
    }

    private void OnTargetClicked_Handler()
    {
      _target.PointerDown.RemoveListener(OnTargetClicked_Handler);
      _disappearTween.Kill();
      _shotTween.Kill();
      _target.gameObject.SetActive(false);
      EndMiniGame(false);
    }

    private void EndMiniGame(bool isGoal)
    {
      FinishMiniGame(isGoal,
        (MiniGamesAnimationWindowController.EMiniGameAnimationType)Enum.Parse(
          typeof(MiniGamesAnimationWindowController.EMiniGameAnimationType),
          "Penalty" + _spots[_spotIndex] + (isGoal ? "Goal" : "Save")),
        false);
    }
  }
}
