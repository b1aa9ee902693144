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
    /// <summary>
    /// Single-step state for the facility purchase window: points the player to the purchase
    /// button, and closing it ends this part of the tutorial.
    /// </summary>
    public sealed class TutorialFacilityPurchaseWindowState : TutorialState<FacilityPurchaseWindowController>
    {
        #region Ctor

        public TutorialFacilityPurchaseWindowState() : base()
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

            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.ButtonClicked -= OnTutorialVisualComponentClosed;
        }

        #endregion

        #region Methods

        private void ShowTutorialStep()
        {
            var visualComponentParams = new TutorialVisualComponentParams(string.Format(AppConfig.Texts.Tutorial.StepFacility2),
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
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.ButtonClicked -= OnTutorialVisualComponentClosed;
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
            DecrementTutorialRemaingSteps();
            FinishCommand();
        }

        #endregion
    }
}
