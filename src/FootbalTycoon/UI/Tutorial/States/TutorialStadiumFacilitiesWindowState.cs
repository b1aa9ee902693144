/*
 * Shows one tutorial step over the stadium facilities window, pointing at the second building in
 * its list. The step is built in the first scheduled update rather than in OnStart, and further
 * updates then stop. The click saves one decremented step and finishes the command.
 */
using SyroLio.Core;
using SyroLio.RTL;
using FootbalTycoon.UI.Components.Notifications;
using FootbalTycoon.UI.Game.Components.Windows.StadiumFacilitiesWindow;
using FootbalTycoon.UI.Tutorial.Components;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Tutorial.States
{
    public class TutorialStadiumFacilitiesWindowState : TutorialState<StadiumFacilitiesWindowController>
    {
        #region Fields

        private RectTransform  _target;
        private string         _tutorialText;

        #endregion

        #region Overrides

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            _target = null;
            _tutorialText = string.Empty;
            // The step is built on the next scheduled update instead of inside OnStart.
            ScheduleUpdate();
        }

        protected override void OnReleaseResourcesWithModel()
        {
            base.OnReleaseResourcesWithModel();
            // Cancels a pending update if the state is released before that update runs.
            UnscheduleUpdate();
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.ButtonClicked -= OnTutorialVisualComponentClosed;
        }

        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();

            _target = _targetController.CachedTransform as RectTransform;

            var visualComponentParams = new TutorialVisualComponentParams(string.Format(AppConfig.Texts.Tutorial.StepFacility1),
                                                                          TextAnchor.LowerRight,
                                                                          false,
                                                                          _targetController.Buildings[1].CachedTransform as RectTransform,
                                                                          new TutorialButtonParams(string.Empty,
                                                                                                                TutorialNextStepButtonPosition.Bottom, false, true));
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.VisualizeStep(visualComponentParams);
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.ButtonClicked += OnTutorialVisualComponentClosed;
            // Unscheduling keeps the step and its handler from being added a second time.
            UnscheduleUpdate();
        }

        #endregion

        #region Methods

        private void OnTutorialVisualComponentClosed()
        {
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.ButtonClicked -= OnTutorialVisualComponentClosed;
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
            DecrementTutorialRemainingSteps();
            FinishCommand();
        }

        #endregion
    }
}
