using FootbalTycoon.UI.Components;

namespace FootbalTycoon.UI.Game.Components.PopUps.BankruptcyWarningPopUp
{
    /// <summary>
    /// Warns once that the club closes if its balance is still too low when the deadline comes.
    /// </summary>
    public sealed class BankruptcyWarningPopUpWindowController : MessagePopUpWindowController
    {
        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);
            _caption.text = AppConfig.Texts.BankruptcyWindow.BankruptcyWarningLabel;
            _text.text = AppConfig.Texts.BankruptcyWindow.BankruptcyWarningText;
            _okButtonText.text = AppConfig.Texts.BankruptcyWindow.BankruptcyWarningButton;
        }
    }
}
