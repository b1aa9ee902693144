/*
 * Drives one practice panel: a value slider ping-pongs between 0 and 1 at a randomly chosen speed
 * while a time slider counts down from the configured duration. The owner reads SliderValue when
 * it stops the panel. If the countdown ends first, both tweens stop and TimerEnd is raised.
 */
using System;
using DG.Tweening;
using FootbalTycoon;
using FootbalTycoon.UI.Game.Components;
using FootbalTycoon.UI.Game.Components.Windows.PracticeWindow;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.PracticeWindow
{
	public class PracticeWindowPanelController : MonoBehaviour
	{
		/// <summary>
		/// Counts down from FitnessDuration to 0, and its value also drives the seconds label.
		/// </summary>
		[SerializeField] private Slider TimeSlider;
		[SerializeField] private Slider ValueSlider;
		[SerializeField] private TextMeshProUGUI Timer;
		private Tween _valueSliderTween;
		private Tween _timeSliderTween;
		/// <summary>
		/// Seconds for a full 0-to-1 sweep, rolled anew on each start.
		/// </summary>
		private float _fitnessMoveTime;
		public event Action TimerEnd;

		public float SliderValue => this.ValueSlider.value;

		private void Start()
		{
			this.TimeSlider.maxValue = AppConfig.Practice.FitnessDuration;
			this.TimeSlider.value = AppConfig.Practice.FitnessDuration;
		}

		public void SetValueSlider(float value)
		{
			ValueSlider.value = value;
		}

		public void StartSliderAnimation()
		{
			// Old tweens are killed first so a restart never leaves two animations driving the
			// same slider.
			if (_valueSliderTween != null)
			{
				_valueSliderTween.Kill();
			}

			if (_timeSliderTween != null)
			{
				_timeSliderTween.Kill();
			}

			_fitnessMoveTime = UnityEngine.Random.Range(AppConfig.Practice.FitnessMoveMinTime, AppConfig.Practice.FitnessMoveMaxTime);
			TimeSlider.maxValue = AppConfig.Practice.FitnessDuration;
			TimeSlider.value = AppConfig.Practice.FitnessDuration;
			_timeSliderTween = TimeSlider.DOValue(0, AppConfig.Practice.FitnessDuration)
			                             .SetEase(Ease.Linear)
			                             .OnComplete(() =>
			                                         {
				                                         OnTimeUp();
			                                         })
			                             .OnUpdate(() =>
			                                       {
				                                       UpdateTimer();
			                                       })
			                             .Play();
			MoveSlider_Animated(true);
		}

		private void MoveSlider_Animated(bool isUp)
		{
			var toValue = isUp ? 1 : 0;
			// The duration scales with the distance left, so the speed stays constant. For
			// example, rising from 0.3 with a 2 s sweep takes 0.7 × 2 = 1.4 s.
			_valueSliderTween = ValueSlider.DOValue(toValue, Math.Abs(toValue - ValueSlider.value) * _fitnessMoveTime)
			                               .SetEase(Ease.Linear)
			                               .OnComplete(() =>
			                                           {
				                                           // The direction reverses at each end, so the slider
				                                           // keeps bouncing until StopSliderAnimation kills the
				                                           // tween.
				                                           MoveSlider_Animated(!isUp);
			                                           })
			                               .Play();
		}

		private void UpdateTimer()
		{
			// Rounds up, so 2.3 seconds remaining shows as 3 seconds.
			Timer.text = Math.Ceiling(TimeSlider.value) + " seconds";
		}

		public void StopSliderAnimation()
		{
			if (_valueSliderTween != null)
			{
				_valueSliderTween.Kill();
			}

			if (_timeSliderTween != null)
			{
				_timeSliderTween.Kill();
			}
		}

		/// <summary>
		/// Called when the countdown completes; it freezes the value slider where it is before the
		/// owner reads it.
		/// </summary>
		public void OnTimeUp()
		{
			this.StopSliderAnimation();
			this.TimerEnd();
		}
	}
}
