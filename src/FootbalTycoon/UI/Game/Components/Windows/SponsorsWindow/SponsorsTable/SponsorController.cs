/*
 * Shows one sponsor offer, with its logo, payment text and required fans, based on a SponsorModel.
 * It colours the texts by whether the offer is already active and whether the fan requirement is
 * met. The button is enabled only for an inactive offer whose requirement is met. A click plays a
 * sound and raises SponsorClicked with this controller.
 */
using DG.Tweening;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.BuildGridWindow;
using SyroLio.Core;
using SyroLio.UI;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using FootbalTycoon.Services;

namespace FootbalTycoon.UI.Game.Components.Windows.SponsorsWindow.SponsorsTable
{
    public sealed class SponsorController : MGComponentWithModel<SponsorModel>
    {
        public Action<SponsorController> SponsorClicked;

        [SerializeField]
        private Image _logo;

        [SerializeField]
        private TextMeshProUGUI _offer;

        [SerializeField]
        private TextMeshProUGUI _fansRequirement;

        [SerializeField]
        private ExtendedButton _button;

        protected override void OnStart()
        {
            base.OnStart();
            _button.PointerClick.AddListener(OnSponsorClicked);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _button.PointerClick.RemoveListener(OnSponsorClicked);
        }

        protected override void OnModelChanged(SponsorModel model)
        {
            // The logo resource path is the string form of SponsorType.Jersey followed by the
            // company.
            _logo.sprite = Resources.Load<Sprite>(string.Format("{0}{1}", SponsorType.Jersey, model.Sponsor.Company));
            _offer.text = string.Format(AppConfig.Texts.SponsorsWindow.OfferFormat, model.Sponsor.PaymentAmount, model.Sponsor.PaymentType.GetPaymentName());
            _fansRequirement.text = UIService.FormatNumberWithThousandSeparator(model.Sponsor.FansRequirement);

            // An active offer shows white texts. An inactive one shows the neutral colour, except
            // that a missing fan requirement turns the fans text the insufficient colour.
            _offer.color = !model.IsActiveSponsor ? AppConfig.Colors.NeutralFundsColor : Color.white;
            if (model.Sponsor.IsSufficientFans())
            {
                _fansRequirement.color = !model.IsActiveSponsor ? AppConfig.Colors.NeutralFundsColor : Color.white;
            }
            else
            {
                _fansRequirement.color = !model.IsActiveSponsor ? AppConfig.Colors.InsufficientFundsColor : Color.white;
            }
            // For example, an inactive offer with too few fans stays disabled, and so does the
            // active offer whatever its fans.
            _button.interactable = !model.IsActiveSponsor && model.Sponsor.IsSufficientFans();
        }

        #region Events

        private void OnSponsorClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
            ActionUtils.SafeInvoke(SponsorClicked, this);
        }

        #endregion
    }

    /// <summary>
    /// Pairs a sponsor with whether it is the user's current one, which drives the colours and the
    /// button state.
    /// </summary>
    public class SponsorModel : Observable
    {
        public Domain.Sponsor Sponsor;
        public bool IsActiveSponsor;

        public SponsorModel(Domain.Sponsor sponsor, bool isActiveSponsor)
        {
            Sponsor = sponsor;
            IsActiveSponsor = isActiveSponsor;
        }
    }
}
