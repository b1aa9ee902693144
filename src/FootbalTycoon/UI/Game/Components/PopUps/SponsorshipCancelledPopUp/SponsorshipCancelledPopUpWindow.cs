/*
 * Shows a sponsor's cancellation letter. When the model is set, it fills in the body addressed to
 * the user's name, the sign-off, the company name and the OK caption. OK plays a click and closes,
 * and the window changes no game state.
 */
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.SponsorshipCancelledPopUp
{
    /// <summary>
    /// Letter from a sponsor that ended its contract because the fans fell below its requirement.
    /// </summary>
    public sealed class SponsorshipCancelledPopUpWindow : PopUpWindowControllerWithModel<SponsorshipCancelledPopUpWindowModel>
    {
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

        protected override void OnPopUpWindowModelChanged(SponsorshipCancelledPopUpWindowModel model)
        {
            // Only the user's name goes into the cancellation text; no fan count or sponsor
            // requirement is shown.
            _text.text = string.Format(AppConfig.Texts.SponsorPopUps.CancellationText, model.UserProfile.Name);
            _signatureText.text = AppConfig.Texts.SponsorPopUps.YoursSincerly;
            // The company name comes from the GetCompanyName extension on the sponsor's company
            // value.
            _companyText.text = model.Sponsor.Company.GetCompanyName();
            _okButtonText.text = AppConfig.Texts.SponsorPopUps.OkButton;
        }

        private void OnOkButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            Close();
        }
    }
}
