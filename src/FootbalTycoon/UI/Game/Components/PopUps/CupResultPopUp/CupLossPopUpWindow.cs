namespace FootbalTycoon.UI.Game.Components.PopUps.CupResultPopUp
{
    /// <summary>
    /// The club went out of the cup.
    /// </summary>
    public sealed class CupLossPopUpWindow : CupResultPopUpWindow
    {
        protected override string Caption => AppConfig.Texts.CupResult.LossCaption;

        protected override string Text => AppConfig.Texts.CupResult.LossText;

        protected override string ButtonText => AppConfig.Texts.CupResult.OkButton;
    }
}
