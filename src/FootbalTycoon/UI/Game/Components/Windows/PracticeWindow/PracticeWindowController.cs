/*
 * Runs a timed fitness practice: each panel's slider bounces between 0 and 1, and the player stops
 * the panels one at a time, either with the shared button or when a panel's timer runs out.
 * Stopped values are written into the team's FitnessResult and summed, and after the last panel
 * the sum picks a fitness coefficient from the practice config. The RoundsBeforePractice countdown
 * decides what follows: a success pop-up, or at zero a boost offer and then a mini-game whose goal
 * adds the boost percent. Closing the final result pop-up closes this window, which saves the user
 * and team.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using FootbalTycoon.Components;
using FootbalTycoon.Components.Flurry;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.PopUps.PreTrainingPopUp;
using FootbalTycoon.UI.Game.Components.Windows.PracticeMiniGameWindow;
using FootbalTycoon.UI.Game.Components.PopUps.TrainingFailPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.TrainingSuccessPopUp;
using SyroLio.Core;
using SyroLio.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.PracticeWindow
{
	public sealed class PracticeWindowController : PopUpWindowControllerWithModel<PracticeWindowModel>
	{
		[SerializeField] private Slider _fitnessSlider;
		[SerializeField] private TextMeshProUGUI _fitnessLabel;
		[SerializeField] private List<PracticeWindowPanelController> Panels;
		[SerializeField] private ExtendedButton Button;
		/// <summary>
		/// Index of the panel now running, which is also the number of panels already stopped.
		/// </summary>
		private int _panelsPassed;
		/// <summary>
		/// Sum of the stopped slider values, each in 0..1, so it is at most the panel count.
		/// </summary>
		private float _fitnessSum;
		/// <summary>
		/// Boost percent rolled in EndPractice and applied only if the mini-game ends in a goal.
		/// </summary>
		private int _percent;

		private PracticeMiniGameWindowController _miniGameWindow;
		private DateTime TimeOpened;
		private Tween _startDelay;

		protected override void OnStart()
		{
			base.OnStart();
		}

		protected override void OnPopUpStart(object[] args)
		{
			base.OnPopUpStart(args);

			TimeOpened = DateTime.Now;
			MonoSingleton<FlurryController>.Instance.LogTrainingOpen();

			// FitnessResult is indexed in step with Panels, so Panels needs at least as many
			// entries as FitnessResult.
			var team = PopUpWindowModel.Team;
			for (int i = 0; i < team.FitnessResult.Count; i++)
			{
				// A finished practice replays its stored results; otherwise each panel starts from
				// a fresh random value.
				if (!team.IsFitnessDone)
				{
					team.FitnessResult[i] = UnityEngine.Random.Range(0f, 1f);
				}

				Panels[i].SetValueSlider(team.FitnessResult[i]);
			}

			_panelsPassed = 0;
			_fitnessSum = 0;

			// Once fitness is done the panels only show their stored values and the button is
			// never wired.
			if (team.IsFitnessDone)
			{
				return;
			}

			// After a 1.5 s pause the button is wired and the first panel starts; _startDelay is
			// kept so OnClosed can cancel it if the window closes first.
			_startDelay = DOVirtual.DelayedCall(1.5f, () =>
			                            {
				                            Button.PointerDown.AddListener(OnPanelClicked);
				                            ActivateNextPanel();
			                            }, false)
			         .Play();
		}

		private void ActivateNextPanel()
		{
			// All panels have stopped, so scoring runs from this branch.
			if (_panelsPassed >= Panels.Count)
			{
				EndPractice();
				return;
			}

			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.TrainingStart, false);
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.TrainingSwitch, 0.1f, false);

			var panel = Panels[_panelsPassed];
			// The panel ends through OnPanelClicked, either from this timer event or from a button
			// press.
			panel.TimerEnd += OnPanelClicked;
			panel.StartSliderAnimation();
		}

		private void OnPanelClicked()
		{
			var panel = Panels[_panelsPassed];
			// Unhooked before advancing so the stopped panel's timer cannot fire into the next
			// panel's index.
			panel.TimerEnd -= OnPanelClicked;
			panel.StopSliderAnimation();

			_fitnessSum += panel.SliderValue;
			PopUpWindowModel.Team.FitnessResult[_panelsPassed] = panel.SliderValue;
			_panelsPassed++;

			ActivateNextPanel();
		}

		private void EndPractice()
		{
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.TrainingFinish, false);

			// Takes the first config entry whose key is below the summed percent, so entry order
			// matters. For example, stops of 0.5, 0.7 and 0.9 give 210, which matches the first
			// key under 210. First throws if no key is below the sum.
			KeyValuePair<float, float> fitness = AppConfig.Practice.FitnessByPractice.First(p => _fitnessSum * 100f > p.Key);

			var team = PopUpWindowModel.Team;
			team.FitnessCoef = fitness.Value;
			team.IsFitnessDone = true;
			team.SetChanged();
			PopUpWindowModel.SetChanged();

			// Removes the button wiring so further presses cannot index past the last panel.
			Button.PointerDown.RemoveAllListeners();

			var user = PopUpWindowModel.User;
			user.RoundsBeforePractice--;

			// The boost offer and mini-game path runs only when the countdown reaches zero.
			if (user.RoundsBeforePractice == 0)
			{
				// Example: a roll of 15 later adds 0.15 to FitnessCoef on a goal.
				_percent = MathUtil.random((int)AppConfig.Practice.TrainingBoost.Min, (int)AppConfig.Practice.TrainingBoost.Max);
				MonoSingleton<PopUpController>.Instance.CreatePopUp<PreTrainingPopUpWindow>(_percent).Closed += OnPreTrainingPopUpClosed;
			}
			else
			{
				MonoSingleton<PopUpController>.Instance.CreatePopUp<TrainingSuccessPopUpWindow>().Closed += OnPracticeEndPopUpClosed;
			}
		}

		private void OnPreTrainingPopUpClosed(PopUpWindowController window)
		{
			window.Closed -= OnPreTrainingPopUpClosed;

			var user = PopUpWindowModel.User;
			// The countdown resets as soon as the boost offer closes, whatever the mini-game
			// result.
			user.RoundsBeforePractice = AppConfig.Practice.TrainingRepeatTime;

			PopUpWindowContainer windowContainer = null;
			switch (user.NextPracticeType)
			{
				case PracticeType.Dribbling:
					windowContainer = MonoSingleton<PopUpController>.Instance.CreatePopUp<DribblingPracticeMiniGameWindowController>();
					break;
				case PracticeType.Pass:
					windowContainer = MonoSingleton<PopUpController>.Instance.CreatePopUp<PassMiniGameWindowController>();
					break;
				case PracticeType.Score:
					windowContainer = MonoSingleton<PopUpController>.Instance.CreatePopUp<ScorePracticeMiniGameWindowController>();
					break;
			}

			if (windowContainer != null)
			{
				// The pop-up may not be loaded yet, so the finish handler is attached either now
				// or on its Loaded event.
				if (windowContainer.IsLoaded)
				{
					AttachMiniGameWindow(windowContainer);
				}
				else
				{
					windowContainer.Loaded += () => AttachMiniGameWindow(windowContainer);
				}
			}

			var practiceTypesCount = EnumUtils.GetValues<PracticeType>().Count;
			// Advances the rotation for next time, and the last value wraps to the one numbered 0.
			// The arithmetic expects the enum values to be numbered 0 to count-1.
			user.NextPracticeType = (PracticeType)(((int)user.NextPracticeType + 1) % practiceTypesCount);
		}

		private void AttachMiniGameWindow(PopUpWindowContainer windowContainer)
		{
			_miniGameWindow = (PracticeMiniGameWindowController)windowContainer.PopUp;
			_miniGameWindow.OnFinished_Event += OnMiniGameComplete;
		}

		private void OnMiniGameComplete(PracticeMiniGameWindowController window)
		{
			window.OnFinished_Event -= OnMiniGameComplete;
			window.Close();

			// A goal adds the boost percent on top of the coefficient set in EndPractice; a miss
			// keeps that coefficient.
			if (window.IsGoal)
			{
				PopUpWindowModel.Team.FitnessCoef += _percent / 100f;
				PopUpWindowModel.SetChanged();
				MonoSingleton<PopUpController>.Instance.CreatePopUp<TrainingSuccessPopUpWindow>().Closed += OnPracticeEndPopUpClosed;
			}
			else
			{
				MonoSingleton<PopUpController>.Instance.CreatePopUp<TrainingFailPopUpWindow>().Closed += OnPracticeEndPopUpClosed;
			}
		}

		private void OnPracticeEndPopUpClosed(PopUpWindowController popUpWindowController)
		{
			// Each end path reaches here through its last result pop-up, which closes this window.
			Close();
		}

		protected override void OnClosed()
		{
			base.OnClosed();

			var appModel = MonoSingleton<AppController>.Instance.Model;
			// Both saves run on every close, including a close before the practice finishes.
			appModel.User.Save(StorageType.Documents);
			appModel.Team.Save(StorageType.Documents);

			MonoSingleton<FlurryController>.Instance.LogTrainingClose(DateTime.Now.Subtract(TimeOpened));

			// Stops a pending start so it cannot wire the button after the window has closed.
			_startDelay.Kill();
			foreach (var panel in Panels)
			{
				panel.StopSliderAnimation();
			}

			Button.PointerDown.RemoveAllListeners();
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
		}

		protected override void OnPopUpWindowModelApplied(PracticeWindowModel model)
		{
			base.OnPopUpWindowModelApplied(model);
		}

		protected override void OnPopUpWindowModelChanged(PracticeWindowModel model)
		{
			// Shows the coefficient as a rounded percent, so 0.874 becomes 87.
			_fitnessLabel.text = string.Format(AppConfig.Texts.PracticeScreen.FitnessCaption, Mathf.Round(model.Team.FitnessCoef * 100f));
			_fitnessSlider.value = model.Team.FitnessCoef;
		}
	}

	/// <summary>
	/// Observable holder that gives the window the user, team and settings it reads and marks
	/// changed.
	/// </summary>
	[Serializable]
	public sealed class PracticeWindowModel : Observable
	{
		public UserProfile User;
		public Team Team;
		public GameSettings Settings;

		public PracticeWindowModel(UserProfile userProfile, Team team, GameSettings settings)
		{
			this.User = userProfile;
			this.Team = team;
			this.Settings = settings;
		}
	}
}
