/*
 * Shows one centered tutorial message over the team window, with no highlight target. After the
 * got-it click, it saves one decremented step and finishes its command.
 */
using SyroLio.Core;
using SyroLio.RTL;
using FootbalTycoon.Components;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.TeamWindow;
using FootbalTycoon.UI.Tutorial.Components;
using FootbalTycoon.UI.Components.Notifications;
using UnityEngine;

namespace FootbalTycoon.UI.Tutorial.States
{
    public class TutorialTeamWindowState : TutorialState<TeamWindowController>
    {
        public TutorialTeamWindowState() : base()
        {         
        }

        #region Override
        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            
            // Clears the freeze that the base OnStart has just set, so the game clock keeps
            // running during this step.
            MonoSingleton<AppController>.Instance.Model.User.TimeFrozen = false;

            // The true flag and the null target match the other centered, untargeted steps, such
            // as the first step of the main screen.
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.VisualizeStep(new TutorialVisualComponentParams(AppConfig.Texts.Tutorial.StepTeamChemistry, TextAnchor.MiddleCenter, true, null, new TutorialButtonParams(AppConfig.Texts.Tutorial.GotItText, TutorialNextStepButtonPosition.Bottom, false)));
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.ButtonClicked += OnTutorialVisualComponentClosed;
        }

        #endregion

        #region Methods
        private void OnTabIndexChanged(int index)
        {
        }

        private void OnTutorialVisualComponentClosed()
        {
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.ButtonClicked -= OnTutorialVisualComponentClosed;
            DecrementTutorialRemainingSteps();
            FinishCommand();
        }

       protected override void OnReleaseResourcesWithModel()
        {
            base.OnReleaseResourcesWithModel();
            // Detaches the click handler if the state is released before the player clicks.
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.ButtonClicked -= OnTutorialVisualComponentClosed;
        }
        #endregion
    }
}
