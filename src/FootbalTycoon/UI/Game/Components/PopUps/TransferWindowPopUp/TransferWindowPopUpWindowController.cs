using FootbalTycoon.UI.Components;

namespace FootbalTycoon.UI.Game.Components.PopUps.TransferWindowPopUp
{
    /// <summary>
    /// Announces that transfer offers have come; its opener shows them one by one once it closes.
    /// </summary>
    public sealed class TransferWindowPopUpWindowController : MessagePopUpWindowController
    {
        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);
            _caption.text = AppConfig.Texts.TransferRequestWindow.TransferWindowCaption;
            _text.text = string.Format(AppConfig.Texts.TransferRequestWindow.TransferWindowText,
                UpdatedAppModel.Instance.User.PendingTransferOffer.Count);
            _okButtonText.text = AppConfig.Texts.TransferRequestWindow.TransferWindowButton;
        }
    }
}
