/*
 * Highlights the ticket price slider panel in a stadium facility's detailed info window for one
 * tutorial step. On start, the state stores the slider's value and moves the slider to the middle
 * of its range. When the player clicks the got-it button, it writes the stored value back, saves
 * one decremented step and finishes its command.
 */
using SyroLio.Core;
using SyroLio.RTL;
using FootbalTycoon.Components;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Components.Notifications;
using FootbalTycoon.UI.Game.Components.Windows.StadiumFacilitiesWindow;
using FootbalTycoon.UI.Tutorial.Components;
using UnityEngine;

namespace FootbalTycoon.UI.Tutorial.States
{
    public class TutorialStadiumDetailedInfoWindowState : TutorialState<StadiumFacilityDetailedInfoWindow>
    {
        #region Fields

        /// <summary>
        /// Slider value from before the step. It is written back on the click, so the step leaves
        /// the player's setting as it was.
        /// </summary>
        private float _sliderInitialValue;

        #endregion

        #region Overrides

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            ShowTutorialStep();
        }

        protected override void OnReleaseResourcesWithModel()
        {
            base.OnReleaseResourcesWithModel();

            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.ButtonClicked -= OnTutorialVisualComponentClosed;
        }

        #endregion

        #region Methods

        private void ShowTutorialStep()
        {
            // This must be read before the midpoint is written, or the original value would be
            // lost.
            _sliderInitialValue = _targetController.Slider.value;
            // The midpoint of the range: with min 10 and max 30 this gives 20.
            _targetController.Slider.value = (_targetController.Slider.maxValue + _targetController.Slider.minValue) / 2;

            var visualComponentParams = new TutorialVisualComponentParams(string.Format(AppConfig.Texts.Tutorial.StepFacility4),
                                                                          TextAnchor.LowerCenter,
                                                                          false,
                                                                          _targetController.TicketPriceSliderPanel,
                                                                          new TutorialButtonParams(AppConfig.Texts.Tutorial.GotItText.ToUpper(),
                                                                                                                 TutorialNextStepButtonPosition.Bottom,
                                                                                                                 false));
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.VisualizeStep(visualComponentParams);
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.ButtonClicked += OnTutorialVisualComponentClosed;
        }

        private void OnTutorialVisualComponentClosed()
        {
            // Restores the slider before the step counters are saved and the command finishes.
            _targetController.Slider.value = _sliderInitialValue;
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.ButtonClicked -= OnTutorialVisualComponentClosed;
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
            DecrementTutorialRemainingSteps();
            FinishCommand();
        }

        #endregion
    }
}
