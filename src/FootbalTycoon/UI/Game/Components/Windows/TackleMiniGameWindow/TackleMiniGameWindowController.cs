using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.MatchMiniGameWindow;
using FootbalTycoon.UI.Game.Components.Windows.MatchMiniGameWindow.Components;
using FootbalTycoon.UI.Game.Components.Windows.MiniGamesAnimationWindow;
using SyroLio.Core;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.TackleMiniGameWindow
{
  /// <summary>
  /// Tackle: the opponent's ball runs down its track towards the goal. A tap while it is within
  /// TackleMiniGameWindowMaxDistance of the red line wins the ball; an early or late tap, or none,
  /// lets the opponent score. IsGoal is an opponent goal.
  /// </summary>
  public sealed class TackleMiniGameWindowController : MatchMiniGameWindowController<TackleMiniGameWindowController>
  {
    [SerializeField]
    private HitBarComponent _ballTrack;
    [SerializeField]
    private ExtendedButton MainClickerBtn;

    /// <summary>
    /// Length of the ball's run in pixels and where on it the red line is.
    /// </summary>
    private float _trackLength = 800f;
    private float _redLine = 0.75f;

    protected override string RuleText => AppConfig.Texts.MiniGameWindows.TackleText;

    protected override void OnPopUpStart(object[] args)
    {
      base.OnPopUpStart(args);
      _ballTrack.gameObject.SetActive(false);
      MainClickerBtn.gameObject.SetActive(false);
    }

    protected override void OnMiniGameStart()
    {
      MainClickerBtn.gameObject.SetActive(true);
      MainClickerBtn.PointerDown.AddListener(OnMainClickerBtnClicked_Handler);
      _ballTrack.OnLineEnd += OnBallRunEnd_Handler;
      // The red line zone reaches MaxDistance pixels to either side, e.g. 30 px of 800 gives
      // 0.7125..0.7875.
      float zone = AppConfig.Match.TackleMiniGameWindowMaxDistance / _trackLength;
      _ballTrack.StartMove(Random.Range(AppConfig.Match.TackleMiniGameWindowMoveSec.Min,
        AppConfig.Match.TackleMiniGameWindowMoveSec.Max), _redLine - zone, _redLine + zone, false);
    }

    private void OnMainClickerBtnClicked_Handler()
    {
      _ballTrack.Stop();
      EndMiniGame(!_ballTrack.IsHit);
    }

    private void OnBallRunEnd_Handler()
    {
      EndMiniGame(true);
    }

    private void EndMiniGame(bool isGoal)
    {
      MainClickerBtn.PointerDown.RemoveListener(OnMainClickerBtnClicked_Handler);
      _ballTrack.OnLineEnd -= OnBallRunEnd_Handler;
      MonoSingleton<SoundManager>.Instance.PlayEffect(isGoal ? SoundEffect.MiniGameFail : SoundEffect.Tackle, false);
      FinishMiniGame(isGoal,
        isGoal
          ? MiniGamesAnimationWindowController.EMiniGameAnimationType.TackleLose
          : MiniGamesAnimationWindowController.EMiniGameAnimationType.TackleWin,
        false);
    }
  }
}
