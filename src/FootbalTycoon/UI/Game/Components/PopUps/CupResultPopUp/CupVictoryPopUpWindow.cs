/*
 * The cup result window for a win, supplying its caption, text and button text from config.
 */
namespace FootbalTycoon.UI.Game.Components.PopUps.CupResultPopUp
{
    /// <summary>
    /// The club won the cup.
    /// </summary>
    public sealed class CupVictoryPopUpWindow : CupResultPopUpWindow
    {
        protected override string Caption => AppConfig.Texts.CupResult.VictoryCaption;

        protected override string Text => AppConfig.Texts.CupResult.VictoryText;

        protected override string ButtonText => AppConfig.Texts.CupResult.ExcellentButton;
    }
}
