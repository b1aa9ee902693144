using FootbalTycoon.UI.Game.Components.Windows.FansWindow;

namespace FootbalTycoon.UI.Tutorial.States
{
    /// <summary>
    /// Single-step state for the fans window: tells what the fans pay after each game, and closing
    /// it ends this part of the tutorial.
    /// </summary>
    public sealed class TutorialFansWindowState : TutorialTextStepState<FansWindowController>
    {
        protected override string StepText
        {
            get { return AppConfig.Texts.Tutorial.StepFans; }
        }
    }
}
