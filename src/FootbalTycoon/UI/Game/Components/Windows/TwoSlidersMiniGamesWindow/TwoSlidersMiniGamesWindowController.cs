using FootbalTycoon.Configs;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.MatchMiniGameWindow;
using FootbalTycoon.UI.Game.Components.Windows.MatchMiniGameWindow.Components;
using SyroLio.Core;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.TwoSlidersMiniGamesWindow
{
  /// <summary>
  /// Corner kick, free kick or pass: a tap stops the power line, a second tap the accuracy line.
  /// Both on their green zones is a goal; a line stopped off its zone, or one that runs to the end
  /// of its bar, is a miss.
  /// </summary>
  public sealed class TwoSlidersMiniGamesWindowController : MatchMiniGameWindowController<TwoSlidersMiniGamesWindowController>
  {
    public enum EMiniGameType
    {
      CornerKick,
      FreeKick,
      Pass,
    }

    /// <summary>
    /// Pop-up arguments: which set piece is played.
    /// </summary>
    public class ParamsClass
    {
      public readonly EMiniGameType MiniGameType;

      public ParamsClass(EMiniGameType miniGameType)
      {
        MiniGameType = miniGameType;
      }
    }

    [SerializeField]
    private HitBarComponent _powerBar;
    [SerializeField]
    private Text _powerText;
    [SerializeField]
    private HitBarComponent _accuracyBar;
    [SerializeField]
    private Text _accuracyText;
    [SerializeField]
    private ExtendedButton MainClickerBtn;

    private HitBarComponent _currentBar;

    public ParamsClass Params;

    protected override string RuleText => AppConfig.Texts.MiniGameWindows.TapToStopLineOnGreenBarText;

    /// <summary>
    /// Expects a ParamsClass as the first argument.
    /// </summary>
    protected override void OnPopUpStart(object[] args)
    {
      Params = (ParamsClass)args[0];
      base.OnPopUpStart(args);
      _powerText.text = AppConfig.Texts.MiniGameWindows.PowerText;
      _accuracyText.text = AppConfig.Texts.MiniGameWindows.AccuracyText;
      _powerBar.gameObject.SetActive(false);
      _accuracyBar.gameObject.SetActive(false);
      MainClickerBtn.gameObject.SetActive(false);
    }

    protected override void OnMiniGameStart()
    {
      MainClickerBtn.gameObject.SetActive(true);
      MainClickerBtn.PointerDown.AddListener(OnMainClickerBtnClicked_Handler);
      StartBar(_powerBar, AppConfig.Match.TwoSlidersMiniGamePowerSlider);
    }

    /// <summary>
    /// The green zone is the last HitZone part of the bar; the line crosses the bar in a random
    /// time within Duration.
    /// </summary>
    private void StartBar(HitBarComponent bar, ConfigMoveSliderInfo info)
    {
      _currentBar = bar;
      bar.OnLineEnd += OnLineEnd_Handler;
      bar.StartMove(Random.Range(info.Duration.Min, info.Duration.Max), 1f - info.HitZone, 1f, false);
    }

    private void OnMainClickerBtnClicked_Handler()
    {
      _currentBar.Stop();
      _currentBar.OnLineEnd -= OnLineEnd_Handler;
      MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.BallKick, false);

      if (!_currentBar.IsHit)
      {
        EndMiniGame(false);
        return;
      }

      if (_currentBar == _powerBar)
      {
        StartBar(_accuracyBar, AppConfig.Match.TwoSlidersMiniGameAccuracySlider);
        return;
      }

      EndMiniGame(true);
    }

    private void OnLineEnd_Handler()
    {
      _currentBar.OnLineEnd -= OnLineEnd_Handler;
      EndMiniGame(false);
    }

    private void EndMiniGame(bool isGoal)
    {
      MainClickerBtn.PointerDown.RemoveListener(OnMainClickerBtnClicked_Handler);
      if (!isGoal)
      {
        MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.MissGoal, 0.2f, false);
      }

      FinishMiniGame(isGoal, GoalOrMissAnimation(isGoal), isGoal);
    }
  }
}
