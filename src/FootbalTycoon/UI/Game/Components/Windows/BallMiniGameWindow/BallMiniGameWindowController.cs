/*
 * Runs a ball-kick mini game as a pop-up and then chains its result animations. The ready button
 * starts accepting presses after 1.5 seconds. A press starts a 3-2-1 countdown, hides the ready
 * controls and starts the ball's animation. Tapping the ball's target before the animation ends
 * counts as a goal; letting it finish counts as a miss. Whichever of the two handlers runs first
 * unsubscribes both, so only one outcome is recorded. The result shows a randomly chosen animation
 * pop-up, a goal adds a celebration pop-up after it, and OnFinished_Event is raised once the last
 * of these finishes.
 */
using DG.Tweening;
using FootbalTycoon.Components;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.BallMiniGameWindow.Components;
using FootbalTycoon.UI.Game.Components.Windows.MiniGamesAnimationWindow;
using FootbalTycoon.UI.Game.Components.Windows.RandomCelebrationAnimationWindow;
using SyroLio.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.BallMiniGameWindow
{
  public sealed class BallMiniGameWindowController : PopUpWindowController
  {
    /// <summary>
    /// Raised with this window once the result animation ends on a miss, or once the celebration
    /// ends on a goal.
    /// </summary>
    public event Action<BallMiniGameWindowController> OnFinished_Event;

    [SerializeField]
    protected Text ReadyText;
    [SerializeField]
    protected ExtendedButton ReadyClickerBtn;
    [SerializeField]
    protected BallMiniGameComponent _ball;
    [SerializeField]
    protected Text TutorialText;
    /// <summary>
    /// Holds the animation pop-up currently on screen so the finish handlers can close it. It is
    /// set only after that pop-up has loaded.
    /// </summary>
    private PopUpWindowController _animationWindow;

    public bool IsGoal { get; private set; }

    protected override void OnPopUpStart(object[] args)
    {
      base.OnPopUpStart(args);
      this.TutorialText.text = AppConfig.Texts.MiniGameWindows.TapRedDotOnBallText;
      this.ReadyText.text = AppConfig.Texts.MiniGameWindows.ReadyText;
      this.IsGoal = false;
      // The listener is added only after a 1.5 second delay that follows the game's time scale, so
      // presses before then are ignored.
      DOVirtual.DelayedCall(1.5f, () => this.ReadyClickerBtn.PointerDown.AddListener(this.OnReadyClickerBtnClicked_Handler), false).Play();
    }

    protected override void OnClosed()
    {
      base.OnClosed();
    }

    private void OnReadyClickerBtnClicked_Handler()
    {
      // All listeners are removed so that repeated presses cannot start more than one countdown.
      this.ReadyClickerBtn.PointerDown.RemoveAllListeners();
      this.StartCoroutine(this.ReadyCounter());
    }

    private IEnumerator ReadyCounter()
    {
      // Shows 3, 2 and 1 for one scaled second each, about three seconds in all, before the ball
      // appears.
      for (int i = 3; i > 0; --i)
      {
        this.ReadyText.text = i.ToString();
        yield return new WaitForSeconds(1f);
      }
      this.ReadyText.gameObject.SetActive(false);
      this.ReadyClickerBtn.gameObject.SetActive(false);
      this.ShowBall();
    }

    private void ShowBall()
    {
      this._ball.Button.PointerDown.AddListener(this.OnTargetClicked_Handler);
      this._ball.OnAnimationFinish += this.OnMiniGameFinished;
      this._ball.StartAnimation();
    }

    private void OnTargetClicked_Handler()
    {
      // Both subscriptions are dropped before the tweens are killed, so the ball's finish callback
      // cannot report a miss after a hit.
      this._ball.Button.PointerDown.RemoveListener(this.OnTargetClicked_Handler);
      this._ball.OnAnimationFinish -= this.OnMiniGameFinished;
      this._ball.StopAnimation();
      this.IsGoal = true;
      this.StartFirstGoalOrMissAnimation();
    }

    private void OnMiniGameFinished()
    {
      // The ball's move tween has already completed here; the ball stops its own tweens after
      // invoking this callback.
      this._ball.Button.PointerDown.RemoveListener(this.OnTargetClicked_Handler);
      this._ball.OnAnimationFinish -= this.OnMiniGameFinished;
      this.IsGoal = false;
      this.StartFirstGoalOrMissAnimation();
    }

    private void StartFirstGoalOrMissAnimation()
    {
      // The kick sound plays for both outcomes; a miss also plays the miss sound at 0.2.
      MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.BallKick, false);
      List<MiniGamesAnimationWindowController.EMiniGameAnimationType> typeList = new List<MiniGamesAnimationWindowController.EMiniGameAnimationType>();
      if (this.IsGoal)
      {
        typeList.Add(MiniGamesAnimationWindowController.EMiniGameAnimationType.Goal1);
        typeList.Add(MiniGamesAnimationWindowController.EMiniGameAnimationType.Goal2);
        typeList.Add(MiniGamesAnimationWindowController.EMiniGameAnimationType.Goal3);
        typeList.Add(MiniGamesAnimationWindowController.EMiniGameAnimationType.Goal4);
        typeList.Add(MiniGamesAnimationWindowController.EMiniGameAnimationType.Goal5);
        typeList.Add(MiniGamesAnimationWindowController.EMiniGameAnimationType.Goal6);
        typeList.Add(MiniGamesAnimationWindowController.EMiniGameAnimationType.Goal7);
        typeList.Add(MiniGamesAnimationWindowController.EMiniGameAnimationType.Goal8);
      }
      else
      {
        MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.MissGoal, 0.2f, false);
        typeList.Add(MiniGamesAnimationWindowController.EMiniGameAnimationType.Miss);
      }
      // The integer Random.Range excludes its upper bound, so a goal picks one of the eight goal
      // animations evenly and a miss always picks Miss.
      MiniGamesAnimationWindowController.EMiniGameAnimationType gameAnimationType = typeList[UnityEngine.Random.Range(0, typeList.Count)];
      PopUpWindowContainer animationWindowContainer = MonoSingleton<PopUpController>.Instance.CreatePopUp<MiniGamesAnimationWindowController>(new MiniGamesAnimationWindowController.ParamsClass(gameAnimationType, !this.IsGoal ? AppConfig.Texts.MiniGameWindows.MissedText : AppConfig.Texts.MiniGameWindows.GoalText));
      // The pop-up may already be loaded when CreatePopUp returns. If it is not, the same
      // subscription runs from the Loaded callback, so the finish handler is attached either way.
      if (animationWindowContainer.IsLoaded)
      {
        MiniGamesAnimationWindowController popUp = (MiniGamesAnimationWindowController) animationWindowContainer.PopUp;
        popUp.OnFinished_Event += this.FirstAnimationWindow_OnFinished_Handler;
        this._animationWindow = popUp;
      }
      else
        animationWindowContainer.Loaded += () =>
        {
          MiniGamesAnimationWindowController popUp = (MiniGamesAnimationWindowController) animationWindowContainer.PopUp;
          popUp.OnFinished_Event += this.FirstAnimationWindow_OnFinished_Handler;
          this._animationWindow = popUp;
        };
    }

    private void FirstAnimationWindow_OnFinished_Handler(
      MiniGamesAnimationWindowController animationWindow)
    {
      animationWindow.OnFinished_Event -= this.FirstAnimationWindow_OnFinished_Handler;
      // This closes the stored pop-up, which is normally the window raising this event.
      if (this._animationWindow != null)
        this._animationWindow.Close();
      // A goal moves on to the celebration; a miss ends the mini game here.
      if (this.IsGoal)
        this.StartCelebrationAnimation();
      else
        ActionUtils.SafeInvoke(this.OnFinished_Event, this);
    }

    private void StartCelebrationAnimation()
    {
      // This uses the same loaded-or-wait pattern and replaces the stored animation window with
      // the celebration pop-up.
      PopUpWindowContainer animationWindowContainer = MonoSingleton<PopUpController>.Instance.CreatePopUp<RandomCelebrationAnimationWindowController>();
      if (animationWindowContainer.IsLoaded)
      {
        RandomCelebrationAnimationWindowController popUp = (RandomCelebrationAnimationWindowController) animationWindowContainer.PopUp;
        popUp.OnFinished_Event += this.CelebrationAnimationWindow_OnFinished_Handler;
        this._animationWindow = popUp;
      }
      else
        animationWindowContainer.Loaded += () =>
        {
          RandomCelebrationAnimationWindowController popUp = (RandomCelebrationAnimationWindowController) animationWindowContainer.PopUp;
          popUp.OnFinished_Event += this.CelebrationAnimationWindow_OnFinished_Handler;
          this._animationWindow = popUp;
        };
    }

    private void CelebrationAnimationWindow_OnFinished_Handler(
      RandomCelebrationAnimationWindowController animationWindow)
    {
      animationWindow.OnFinished_Event -= this.CelebrationAnimationWindow_OnFinished_Handler;
      if (this._animationWindow != null)
        this._animationWindow.Close();
      ActionUtils.SafeInvoke(this.OnFinished_Event, this);
    }
  }
}
