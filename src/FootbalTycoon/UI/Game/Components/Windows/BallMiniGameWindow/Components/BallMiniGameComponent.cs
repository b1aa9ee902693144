/*
 * Animates the mini game's ball across the screen and reports when it gets to the other side
 * untouched. StartAnimation picks a random side, places the tap target at a random point inside
 * the ball, then starts an endless spin and a horizontal move to the mirrored x position.
 * OnAnimationFinish fires only when the move completes; StopAnimation kills both tweens, which is
 * the only thing that ends the looping spin.
 */
using DG.Tweening;
using FootbalTycoon.UI.Components;
using SyroLio.UI;
using System;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.BallMiniGameWindow.Components
{
  public sealed class BallMiniGameComponent : MGComponent
  {
    [SerializeField]
    private ExtendedButton _target;
    private Tween _moveTween;
    private Tween _rotationTween;
    /// <summary>
    /// A public multicast delegate field, so callers add and remove handlers with += and -=.
    /// </summary>
    public Action OnAnimationFinish;

    public ExtendedButton Button => this._target;

    public void StartAnimation()
    {
      // When side is false the ball's x is mirrored about world zero, and StartMove then travels
      // to the opposite x. With x = 4, false starts the ball at -4 and moves it to 4, while true
      // starts at 4 and moves to -4.
      bool side = UnityEngine.Random.Range(0, 2) == 0;
      this.SetBallSide(side);
      this.SetTargetRandomPosition();
      this.StartRotation(side);
      this.StartMove();
    }

    private void SetBallSide(bool side) => this.transform.position = new Vector3(!side ? -this.transform.position.x : this.transform.position.x, this.transform.position.y, this.transform.position.z);

    private void SetTargetRandomPosition()
    {
      this._target.gameObject.transform.localPosition = this.GetPointInCircle(this.gameObject.GetComponent<RectTransform>(), this._target.GetComponent<RectTransform>());
    }

    private Vector2 GetPointInCircle(RectTransform circle, RectTransform target)
    {
      // The largest offset that keeps the target inside the ball is half the ball's size minus
      // half the target's size: a ball 200 wide with a 40-wide target gives 80.
      float maxOffsetX = circle.sizeDelta.x / 2f - target.sizeDelta.x / 2f;
      float maxOffsetY = circle.sizeDelta.y / 2f - target.sizeDelta.y / 2f;
      Vector2 point;
      do
      {
        point = new Vector2(UnityEngine.Random.Range(-maxOffsetX, maxOffsetX), UnityEngine.Random.Range(-maxOffsetY, maxOffsetY));
      }
      while (point.magnitude > maxOffsetX);
      return point;
    }

    private void StartRotation(bool side)
    {
      if (this._rotationTween != null)
        this._rotationTween.Kill(false);
      // Each full turn takes a random duration within the configured range, turns at a steady
      // rate, loops forever and matches its direction to the side. FastBeyond360 makes a
      // 360-degree target a real spin instead of no rotation.
      this._rotationTween = this.transform.DOLocalRotate(new Vector3(0.0f, 0.0f, !side ? -360 : 360), UnityEngine.Random.Range(AppConfig.Match.BallMiniGameWindowRotateSec.Min, AppConfig.Match.BallMiniGameWindowRotateSec.Max), RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1).Play();
    }

    private void StartMove()
    {
      if (this._moveTween != null)
        this._moveTween.Kill(false);
      // OnComplete fires only if the move reaches its end; killing the tween with Kill(false) does
      // not trigger it.
      this._moveTween = this.transform.DOMoveX(-this.transform.position.x, UnityEngine.Random.Range(AppConfig.Match.BallMiniGameWindowMoveSec.Min, AppConfig.Match.BallMiniGameWindowMoveSec.Max)).SetEase(Ease.Linear).OnComplete(this.AnimationFinished).Play();
    }

    public void StopAnimation()
    {
      // Both tweens are null until StartAnimation has run, so this has to be called after it.
      this._moveTween.Kill(false);
      this._rotationTween.Kill(false);
    }

    private void AnimationFinished()
    {
      // Listeners are invoked first, while the ball sits at its end position, and the looping spin
      // is killed afterwards.
      if (this.OnAnimationFinish != null)
        this.OnAnimationFinish();
      this.StopAnimation();
    }
  }
}
