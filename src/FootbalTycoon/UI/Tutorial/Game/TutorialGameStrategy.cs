using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.MainScreen;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;

namespace FootbalTycoon.UI.Tutorial.Game
{
    /// <summary>
    /// The tutorial on the game scene: lays the tutorial canvas over the scene's canvas, runs the
    /// main screen's step at once and each window's step when that window opens, while the step
    /// still has something to show.
    /// </summary>
    public sealed class TutorialGameStrategy : UIControllerStrategy
    {
        #region Overrides

        protected override void OnStart()
        {
            base.OnStart();

            MonoSingleton<TutorialManager>.Instance.CreateTutorialCanvas(Controller.GetComponentInChildren<Canvas>());
            MonoSingleton<PopUpController>.Instance.PopUpShown += OnPopUpShown;

            ApplyStep(Controller.GetComponentInChildren<MainScreenController>(true));
        }

        protected override void OnStop()
        {
            base.OnStop();

            MonoSingleton<PopUpController>.Instance.PopUpShown -= OnPopUpShown;
        }

        #endregion

        #region Methods

        private void OnPopUpShown(PopUpWindowController window)
        {
            ApplyStep(window);
        }

        /// <summary>
        /// The step's state runs on the tutorial manager with the target as args[1] and the step to
        /// go on from as args[2]; a target with no step, or a finished one, gets nothing.
        /// </summary>
        private static void ApplyStep(Component target)
        {
            var tutorialManager = MonoSingleton<TutorialManager>.Instance;
            var step = tutorialManager.GetStep(target.GetType());

            if (step == null || step.RemainingSteps <= 0)
            {
                return;
            }

            tutorialManager.StateMachine.ApplyState(step.TutorialStateType, tutorialManager, target, step.CurrentStep);
        }

        #endregion
    }
}
