using FootbalTycoon.UI.Components;

namespace FootbalTycoon.UI.Game.Components.PopUps.ProfitLossPopUp
{
    /// <summary>
    /// Warns that the season is heading for a loss; its opener shows the funds window once it
    /// closes.
    /// </summary>
    public sealed class ProfitLossPopUpWindowController : MessagePopUpWindowController
    {
        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);
            _caption.text = AppConfig.Texts.ProfitLossPopUpWindow.Caption;
            _text.text = AppConfig.Texts.ProfitLossPopUpWindow.Text;
            _okButtonText.text = AppConfig.Texts.ProfitLossPopUpWindow.Button;
        }
    }
}
