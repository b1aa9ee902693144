using FootbalTycoon.UI.Game.Components.Windows.StadiumFacilitiesWindow;

namespace FootbalTycoon.UI.Tutorial.States
{
    /// <summary>
    /// Single-step state for the facility purchase window: points the player to the purchase
    /// button, and closing it ends this part of the tutorial.
    /// </summary>
    public sealed class TutorialFacilityPurchaseWindowState : TutorialTextStepState<FacilityPurchaseWindowController>
    {
        protected override string StepText
        {
            get { return AppConfig.Texts.Tutorial.StepFacility2; }
        }
    }
}
