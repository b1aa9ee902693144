using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.TransferWindowPopUp
{
    /// <summary>
    /// Announces that transfer offers have come; its opener shows them one by one once it closes.
    /// </summary>
    public sealed class TransferWindowPopUpWindowController : PopUpWindowController
    {
        [SerializeField]
        private TextMeshProUGUI _caption;
        [SerializeField]
        private TextMeshProUGUI _text;
        [SerializeField]
        private ExtendedButton _okButton;
        [SerializeField]
        private TextMeshProUGUI _okButtonText;

        protected override void OnStart()
        {
            base.OnStart();
            _okButton.PointerClick.AddListener(OnOkButtonClicked);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _okButton.PointerClick.RemoveListener(OnOkButtonClicked);
        }

        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);
            _caption.text = AppConfig.Texts.TransferRequestWindow.TransferWindowCaption;
            _text.text = string.Format(AppConfig.Texts.TransferRequestWindow.TransferWindowText,
                UpdatedAppModel.Instance.User.PendingTransferOffer.Count);
            _okButtonText.text = AppConfig.Texts.TransferRequestWindow.TransferWindowButton;
        }

        private void OnOkButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            Close();
        }
    }
}
