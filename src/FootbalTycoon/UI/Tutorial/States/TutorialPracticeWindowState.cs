/*
 * Shows a single tutorial step over the practice window. The step has only a confirm button with
 * the got-it label, and no text or highlight target. After the click, the state saves one
 * decremented step and finishes its command, regardless of how many steps remain.
 */
using SyroLio.Core;
using SyroLio.RTL;
using FootbalTycoon.Components;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Components.Notifications;
using FootbalTycoon.UI.Game.Components.Windows.PracticeWindow;
using FootbalTycoon.UI.Tutorial.Components;

namespace FootbalTycoon.UI.Tutorial.States
{
    public sealed class TutorialPracticeWindowState : TutorialState<PracticeWindowController>
    {
        #region Ctor

        public TutorialPracticeWindowState() : base()
        {}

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

            // Detaches the click handler if the state is released before the player confirms.
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.ButtonClicked -= OnTutorialVisualComponentClosed;
        }

        #endregion

        #region Methods

        private void ShowTutorialStep()
        {
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.VisualizeStep(new TutorialButtonParams(AppConfig.Texts.Tutorial.GotItText, TutorialNextStepButtonPosition.Bottom, false));
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.ButtonClicked += OnTutorialVisualComponentClosed;
        }

        private void OnTutorialVisualComponentClosed()
        {
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.ButtonClicked -= OnTutorialVisualComponentClosed;
            // The returned step is ignored, so the remaining count does not decide whether to
            // continue.
            DecrementTutorialRemainingSteps();
            FinishCommand();
        }

        #endregion
    }
}
