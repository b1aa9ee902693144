/*
 * Plays a flipbook animation by assigning each sprite in Frames to Image in turn. Each frame
 * schedules the next through a DOTween delayed call of 1/Fps seconds, and OnFinished_Event is
 * raised after the last frame. If both text components are assigned, it also fades in the goal
 * text over 0.35 seconds after GoalWordShowDelay. Restarting or releasing resources kills the
 * pending tweens.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.MiniGamesAnimationWindow
{
	public class MiniGamesAnimator : MGComponent
	{
		public event Action<MiniGamesAnimator> OnFinished_Event;
		
		public float Fps = 12;
		public float GoalWordShowDelay;
		
		[SerializeField] protected Image Image;
		[SerializeField] protected Text GoalTxt;
		[SerializeField] protected CanvasGroup GoalCanvasGroup;
		
		[SerializeField] protected List<Sprite> Frames;
		private int _currFrame;
		private Tween _frameSwitcherDCall;
		private Tween _goalWordTween;

		public void StartAnimation(string goalTxt = "")
		{
			if (_frameSwitcherDCall != null)
			{
				_frameSwitcherDCall.Kill();
			}
			
			if (_goalWordTween != null)
			{
				_goalWordTween.Kill();
			}

			_currFrame = 0;
			SwitchFrame_Recursive();

			if (GoalTxt != null && GoalCanvasGroup != null)
			{
				GoalTxt.text = goalTxt;
				GoalCanvasGroup.alpha = 0;
				_goalWordTween = GoalCanvasGroup.DOFade(1, 0.35f).SetDelay(GoalWordShowDelay).Play();
			}
		}
		
		private void SwitchFrame_Recursive()
		{
			// With 3 frames at Fps 12, frames show at 0, 1/12 and 2/12 seconds, and the finish
			// event fires at 0.25 seconds. An empty Frames list finishes immediately, inside
			// StartAnimation.
			if (_currFrame > Frames.Count - 1)
			{
				OnFinished_Event.SafeInvoke(this);
				return;
			}

			Image.sprite = Frames[_currFrame];
			_currFrame++;
			// Only the latest delayed call is stored, which is enough for Kill to stop the chain.
			_frameSwitcherDCall = DOVirtual.DelayedCall(1f / Fps, SwitchFrame_Recursive).Play();
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			if (_frameSwitcherDCall != null)
			{
				_frameSwitcherDCall.Kill();
			}
			
			if (_goalWordTween != null)
			{
				_goalWordTween.Kill();
			}
		}
	}
}
