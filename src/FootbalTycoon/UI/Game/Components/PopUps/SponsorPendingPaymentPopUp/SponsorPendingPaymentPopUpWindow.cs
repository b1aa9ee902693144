/*
 * Shows a sponsor's payment letter. When the model is set, it fills in the caption, the body with
 * the user's name and the payment amount, the sign-off and the company name. The only action is
 * OK, which plays a click and closes; nothing in this window changes money or other game state.
 */
using FootbalTycoon.Enums;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.SponsorPendingPaymentPopUp
{
    /// <summary>
    /// Letter that comes with a sponsor payment; it only shows the grant, which is already paid.
    /// </summary>
    public sealed class SponsorPendingPaymentPopUpWindow : PopUpWindowControllerWithModel<SponsorPendingPaymentPopUpWindowModel>
    {
        [SerializeField]
        private TextMeshProUGUI _caption;
        [SerializeField]
        private TextMeshProUGUI _text;
        [SerializeField]
        private TextMeshProUGUI _signatureText;
        [SerializeField]
        private TextMeshProUGUI _companyText;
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

        protected override void OnPopUpWindowModelChanged(SponsorPendingPaymentPopUpWindowModel model)
        {
            _caption.text = AppConfig.Texts.SponsorPopUps.CongratulationCaption;
            // The amount is the sponsor's PaymentAmount, passed through UIService so it gains a
            // thousand separator before it goes into the text.
            _text.text = string.Format(AppConfig.Texts.SponsorPopUps.PaymentText, model.UserProfile.Name,
                UIService.FormatNumberWithThousandSeparator(model.Sponsor.PaymentAmount));
            _signatureText.text = AppConfig.Texts.SponsorPopUps.YoursSincerly;
            // The company name comes from the GetCompanyName extension on the sponsor's company
            // value.
            _companyText.text = model.Sponsor.Company.GetCompanyName();
            _okButtonText.text = AppConfig.Texts.SponsorPopUps.ExcellentButton;
        }

        private void OnOkButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            Close();
        }
    }
}
