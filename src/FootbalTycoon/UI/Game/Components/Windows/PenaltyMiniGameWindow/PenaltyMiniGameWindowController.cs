using System;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.MatchMiniGameWindow;
using FootbalTycoon.UI.Game.Components.Windows.MatchMiniGameWindow.Components;
using FootbalTycoon.UI.Game.Components.Windows.MiniGamesAnimationWindow;
using SyroLio.Core;
using UnityEngine;
using Random = UnityEngine.Random;

namespace FootbalTycoon.UI.Game.Components.Windows.PenaltyMiniGameWindow
{
  /// <summary>
  /// Penalty: a first tap stops the aim line, which runs to and fro across the goal (left, middle
  /// or right third); a second tap stops the power line. A power line on its green zone scores,
  /// high in the zone to an upper corner; off the zone, or at the end of its bar, the keeper saves.
  /// </summary>
  public sealed class PenaltyMiniGameWindowController : MatchMiniGameWindowController<PenaltyMiniGameWindowController>
  {
    [SerializeField]
    private HitBarComponent _aimBar;
    [SerializeField]
    private HitBarComponent _powerBar;
    [SerializeField]
    private ExtendedButton MainClickerBtn;

    protected override string RuleText => AppConfig.Texts.MiniGameWindows.TapToStopLinesOnGreenBarText;

    protected override void OnPopUpStart(object[] args)
    {
      base.OnPopUpStart(args);
      _aimBar.gameObject.SetActive(false);
      _powerBar.gameObject.SetActive(false);
      MainClickerBtn.gameObject.SetActive(false);
    }

    protected override void OnMiniGameStart()
    {
      MainClickerBtn.gameObject.SetActive(true);
      MainClickerBtn.PointerDown.AddListener(OnAimStopped_Handler);
      _aimBar.StartMove(Random.Range(AppConfig.Match.PenaltyMiniGamePowerSlider.Duration.Min,
        AppConfig.Match.PenaltyMiniGamePowerSlider.Duration.Max), 0f, 1f, true);
    }

    private void OnAimStopped_Handler()
    {
      MainClickerBtn.PointerDown.RemoveListener(OnAimStopped_Handler);
      _aimBar.Stop();
      MainClickerBtn.PointerDown.AddListener(OnPowerStopped_Handler);
      _powerBar.OnLineEnd += OnPowerLineEnd_Handler;
      _powerBar.StartMove(Random.Range(AppConfig.Match.PenaltyMiniGamePowerSlider.Duration.Min,
        AppConfig.Match.PenaltyMiniGamePowerSlider.Duration.Max),
        1f - AppConfig.Match.PenaltyMiniGamePowerSlider.HitZone, 1f, false);
    }

    private void OnPowerStopped_Handler()
    {
      _powerBar.Stop();
      Shoot(_powerBar.IsHit);
    }

    private void OnPowerLineEnd_Handler()
    {
      Shoot(false);
    }

    private void Shoot(bool isGoal)
    {
      MainClickerBtn.PointerDown.RemoveListener(OnPowerStopped_Handler);
      _powerBar.OnLineEnd -= OnPowerLineEnd_Handler;
      MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.BallKick, false);
      if (!isGoal)
      {
        MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.MissGoal, 0.2f, false);
      }

      // The shot goes where the lines stopped, e.g. aim 0.2 and power in the upper half of the
      // green zone give UpLeft; the middle third has one spot.
      string spot = "Middle";
      if (_aimBar.Value < 1f / 3f || _aimBar.Value > 2f / 3f)
      {
        bool isUp = _powerBar.Value >= 1f - AppConfig.Match.PenaltyMiniGamePowerSlider.HitZone / 2f;
        spot = (isUp ? "Up" : "Down") + (_aimBar.Value < 1f / 3f ? "Left" : "Right");
      }

      FinishMiniGame(isGoal,
        (MiniGamesAnimationWindowController.EMiniGameAnimationType)Enum.Parse(
          typeof(MiniGamesAnimationWindowController.EMiniGameAnimationType),
          "Penalty" + spot + (isGoal ? "Goal" : "Save")),
        isGoal);
    }
  }
}
