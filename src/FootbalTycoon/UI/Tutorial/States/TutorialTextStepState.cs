/*
 * On start, shows StepText through TutorialManager's shared visual component with a single
 * GotItText button at the bottom, then subscribes to that component's ButtonClicked. A click plays
 * ButtonClick, decrements the tutorial's remaining steps and calls FinishCommand.
 * OnReleaseResourcesWithModel also unsubscribes, which covers a state that is released without a
 * click. Subclasses only supply StepText.
 */
using SyroLio.Core;
using SyroLio.RTL;
using FootbalTycoon.Components;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Components.Notifications;
using FootbalTycoon.UI.Tutorial.Components;
using UnityEngine;

namespace FootbalTycoon.UI.Tutorial.States
{
    /// <summary>
    /// Single-step state for a window: shows the step's text with no target, and closing it ends
    /// this part of the tutorial.
    /// </summary>
    /// <typeparam name="T">Type of the window</typeparam>
    public abstract class TutorialTextStepState<T> : TutorialState<T> where T : class
    {
        #region Properties

        /// <summary>
        /// Read once, when the step is shown in OnStart; later changes to the value are not
        /// displayed.
        /// </summary>
        protected abstract string StepText { get; }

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

            // Removing a handler that is not subscribed has no effect, so this covers release both
            // before and after the click.
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.ButtonClicked -= OnTutorialVisualComponentClosed;
        }

        #endregion

        #region Methods

        private void ShowTutorialStep()
        {
            var visualComponentParams = new TutorialVisualComponentParams(StepText,
                                                                          TextAnchor.MiddleCenter,
                                                                          true,
                                                                          null,
                                                                          new TutorialButtonParams(AppConfig.Texts.Tutorial.GotItText,
                                                                                                   TutorialNextStepButtonPosition.Bottom,
                                                                                                   false));
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.VisualizeStep(visualComponentParams);
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.ButtonClicked += OnTutorialVisualComponentClosed;
        }

        private void OnTutorialVisualComponentClosed()
        {
            // The visual component is shared through TutorialManager, so the handler is removed
            // first; a later click on that component then never reaches this finished state.
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.ButtonClicked -= OnTutorialVisualComponentClosed;
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
            DecrementTutorialRemainingSteps();
            FinishCommand();
        }

        #endregion
    }
}
