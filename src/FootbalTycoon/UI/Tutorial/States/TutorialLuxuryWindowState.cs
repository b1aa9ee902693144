using FootbalTycoon.UI.Game.Components.Windows.LuxuryWindow;

namespace FootbalTycoon.UI.Tutorial.States
{
    /// <summary>
    /// Single-step state for the luxury window: tells what luxury items bring, and closing it ends
    /// this part of the tutorial.
    /// </summary>
    public sealed class TutorialLuxuryWindowState : TutorialTextStepState<LuxuryWindowController>
    {
        protected override string StepText
        {
            get { return AppConfig.Texts.Tutorial.StepLuxuryWindow; }
        }
    }
}
