using System;
using System.Collections.Generic;
using DG.Tweening;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.MiniGamesAnimationWindow;
using FootbalTycoon.UI.Game.Components.Windows.RandomCelebrationAnimationWindow;
using SyroLio.Core;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.MatchMiniGameWindow
{
  /// <summary>
  /// The common run of the match mini-games the result window opens: the rule and a ready button,
  /// the game itself after the first tap, then its goal or miss animation, a celebration after a
  /// goal of the user's team, and OnFinished_Event. The caller closes the window.
  /// </summary>
  public abstract class MatchMiniGameWindowController<T> : PopUpWindowController
    where T : MatchMiniGameWindowController<T>
  {
    public event Action<T> OnFinished_Event;

    [SerializeField]
    protected Text ReadyText;
    [SerializeField]
    protected ExtendedButton ReadyClickerBtn;
    [SerializeField]
    protected Text TutorialText;
    private PopUpWindowController _animationWindow;

    public bool IsGoal { get; protected set; }

    /// <summary>
    /// The rule shown until the game ends.
    /// </summary>
    protected abstract string RuleText { get; }

    protected override void OnPopUpStart(object[] args)
    {
      base.OnPopUpStart(args);
      TutorialText.text = RuleText;
      ReadyText.text = AppConfig.Texts.MiniGameWindows.ReadyText;
      IsGoal = false;
      // The ready button only starts listening after 1.5 seconds, so taps during that time are
      // ignored.
      DOVirtual.DelayedCall(1.5f, () => ReadyClickerBtn.PointerDown.AddListener(OnReadyClickerBtnClicked_Handler), false).Play();
    }

    /// <summary>
    /// The result window waits for OnFinished_Event, so the back key does not close the game.
    /// </summary>
    protected override void OnAndroidBackButtonDown()
    {
    }

    private void OnReadyClickerBtnClicked_Handler()
    {
      ReadyClickerBtn.PointerDown.RemoveAllListeners();
      ReadyText.gameObject.SetActive(false);
      ReadyClickerBtn.gameObject.SetActive(false);
      MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.Whistle, false);
      OnMiniGameStart();
    }

    /// <summary>
    /// Runs after the ready tap.
    /// </summary>
    protected abstract void OnMiniGameStart();

    /// <summary>
    /// Sets IsGoal and plays the result animation; a goal of the user's team is followed by a
    /// celebration. OnFinished_Event fires when the last animation ends.
    /// </summary>
    protected void FinishMiniGame(bool isGoal, MiniGamesAnimationWindowController.EMiniGameAnimationType animationType,
      bool celebrate)
    {
      IsGoal = isGoal;
      PopUpWindowContainer animationWindowContainer =
        MonoSingleton<PopUpController>.Instance.CreatePopUp<MiniGamesAnimationWindowController>(
          new MiniGamesAnimationWindowController.ParamsClass(animationType,
            isGoal ? AppConfig.Texts.MiniGameWindows.GoalText : AppConfig.Texts.MiniGameWindows.MissedText));

      if (animationWindowContainer.IsLoaded)
      {
        SubscribeOnAnimationFinished(animationWindowContainer, celebrate);
      }
      else
      {
        animationWindowContainer.Loaded += () => SubscribeOnAnimationFinished(animationWindowContainer, celebrate);
      }
    }

    /// <summary>
    /// One of the eight goal animations at random, or Miss.
    /// </summary>
    protected static MiniGamesAnimationWindowController.EMiniGameAnimationType GoalOrMissAnimation(bool isGoal)
    {
      if (!isGoal)
      {
        return MiniGamesAnimationWindowController.EMiniGameAnimationType.Miss;
      }

      List<MiniGamesAnimationWindowController.EMiniGameAnimationType> typeList =
        new List<MiniGamesAnimationWindowController.EMiniGameAnimationType>
        {
          MiniGamesAnimationWindowController.EMiniGameAnimationType.Goal1,
          MiniGamesAnimationWindowController.EMiniGameAnimationType.Goal2,
          MiniGamesAnimationWindowController.EMiniGameAnimationType.Goal3,
          MiniGamesAnimationWindowController.EMiniGameAnimationType.Goal4,
          MiniGamesAnimationWindowController.EMiniGameAnimationType.Goal5,
          MiniGamesAnimationWindowController.EMiniGameAnimationType.Goal6,
          MiniGamesAnimationWindowController.EMiniGameAnimationType.Goal7,
          MiniGamesAnimationWindowController.EMiniGameAnimationType.Goal8,
        };
      return typeList[UnityEngine.Random.Range(0, typeList.Count)];
    }

    private void SubscribeOnAnimationFinished(PopUpWindowContainer animationWindowContainer, bool celebrate)
    {
      MiniGamesAnimationWindowController popUp = (MiniGamesAnimationWindowController)animationWindowContainer.PopUp;
      _animationWindow = popUp;
      if (celebrate)
      {
        popUp.OnFinished_Event += FirstAnimationWindow_OnFinished_Handler;
      }
      else
      {
        popUp.OnFinished_Event += LastAnimationWindow_OnFinished_Handler;
      }
    }

    private void FirstAnimationWindow_OnFinished_Handler(MiniGamesAnimationWindowController animationWindow)
    {
      animationWindow.OnFinished_Event -= FirstAnimationWindow_OnFinished_Handler;
      _animationWindow.Close();

      PopUpWindowContainer animationWindowContainer =
        MonoSingleton<PopUpController>.Instance.CreatePopUp<RandomCelebrationAnimationWindowController>();
      if (animationWindowContainer.IsLoaded)
      {
        SubscribeOnCelebrationFinished(animationWindowContainer);
      }
      else
      {
        animationWindowContainer.Loaded += () => SubscribeOnCelebrationFinished(animationWindowContainer);
      }
    }

    private void SubscribeOnCelebrationFinished(PopUpWindowContainer animationWindowContainer)
    {
      RandomCelebrationAnimationWindowController popUp =
        (RandomCelebrationAnimationWindowController)animationWindowContainer.PopUp;
      popUp.OnFinished_Event += CelebrationAnimationWindow_OnFinished_Handler;
      _animationWindow = popUp;
    }

    private void LastAnimationWindow_OnFinished_Handler(MiniGamesAnimationWindowController animationWindow)
    {
      animationWindow.OnFinished_Event -= LastAnimationWindow_OnFinished_Handler;
      _animationWindow.Close();
      OnFinished_Event.SafeInvoke((T)this);
    }

    private void CelebrationAnimationWindow_OnFinished_Handler(RandomCelebrationAnimationWindowController animationWindow)
    {
      animationWindow.OnFinished_Event -= CelebrationAnimationWindow_OnFinished_Handler;
      _animationWindow.Close();
      OnFinished_Event.SafeInvoke((T)this);
    }
  }
}
