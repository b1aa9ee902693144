using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.MatchMiniGameWindow;
using FootbalTycoon.UI.Game.Components.Windows.MiniGamesAnimationWindow;
using SyroLio.Core;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.FientMiniGameWindow
{
  /// <summary>
  /// Feint: the defender leans to one side at random. Choosing the other arrow beats him and
  /// scores; choosing his side loses the ball.
  /// </summary>
  public sealed class FientMiniGameWindowController : MatchMiniGameWindowController<FientMiniGameWindowController>
  {
    [SerializeField]
    private ExtendedButton _leftArrowBtn;
    [SerializeField]
    private ExtendedButton _rightArrowBtn;

    protected override string RuleText => AppConfig.Texts.MiniGameWindows.ChooseLeftOfRightText;

    protected override void OnPopUpStart(object[] args)
    {
      base.OnPopUpStart(args);
      _leftArrowBtn.gameObject.SetActive(false);
      _rightArrowBtn.gameObject.SetActive(false);
    }

    protected override void OnMiniGameStart()
    {
      _leftArrowBtn.gameObject.SetActive(true);
      _rightArrowBtn.gameObject.SetActive(true);
      _leftArrowBtn.PointerClick.AddListener(OnLeftArrowBtnClicked_Handler);
      _rightArrowBtn.PointerClick.AddListener(OnRightArrowBtnClicked_Handler);
    }

    private void OnLeftArrowBtnClicked_Handler()
    {
      Feint(true);
    }

    private void OnRightArrowBtnClicked_Handler()
    {
      Feint(false);
    }

    private void Feint(bool isLeft)
    {
      _leftArrowBtn.PointerClick.RemoveAllListeners();
      _rightArrowBtn.PointerClick.RemoveAllListeners();
      _leftArrowBtn.gameObject.SetActive(false);
      _rightArrowBtn.gameObject.SetActive(false);

      // The defender picks his side with equal chance; the feint works when he picks the other one.
      bool isDefenderLeft = Random.Range(0, 2) == 0;
      bool isGoal = isLeft != isDefenderLeft;
      if (!isGoal)
      {
        MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.Tackle, false);
      }

      FinishMiniGame(isGoal,
        isGoal
          ? MiniGamesAnimationWindowController.EMiniGameAnimationType.FeintWin
          : MiniGamesAnimationWindowController.EMiniGameAnimationType.FeintLose,
        isGoal);
    }
  }
}
