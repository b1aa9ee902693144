/*
 * Shows a detail popup for one stadium facility with a ticket price slider. Each slider move
 * writes the price into the facility through SetTicketPrice and refreshes the price and
 * satisfaction texts. The slider runs from 0 to the facility's MaxPrice and starts at its current
 * price. An upgrade button, shown only when CanBeUpgraded is true, opens an upgrade overlay; when
 * the overlay closes, the model is applied again to refresh the view. Closing the window saves the
 * app's stadium facilities to Documents storage.
 */
using System;
using FootbalTycoon.Components;
using FootbalTycoon.Components.Flurry;
using FootbalTycoon.Components.Purchasing;
using FootbalTycoon.Components.Video;
using FootbalTycoon.Domain;
using FootbalTycoon.Other;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Tabs;
using FootbalTycoon.UI.Game.Tabs.StadiumFacilities;
using SyroLio.Core;
using SyroLio.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.StadiumFacilitiesWindow
{
    public sealed class StadiumFacilityDetailedInfoWindow : PopUpWindowControllerWithModel<StadiumFacility>
    {
        private const string kGoodsNameFormat = "Goods{0}";
        [SerializeField] private FacilityView _facilityView;
        [SerializeField] private Image _goodsIcon;
        [SerializeField] private TextMeshProUGUI _ticketPriceCaption;
        [SerializeField] private TextMeshProUGUI _ticketPrice;
        [SerializeField] private TextMeshProUGUI _happinessCaption;
        [SerializeField] private TextMeshProUGUI _happiness;
        [SerializeField] private ExtendedButton _backButton;
        [SerializeField] private TextMeshProUGUI _mainCaption;
        [SerializeField] private ExtendedButton _upgradeButton;
        [SerializeField] private Slider _slider;
        [SerializeField] public RectTransform TicketPriceSliderPanel;

        private PopUpWindowContainer _upgradeWindow;

        public Slider Slider
        {
            get { return _slider; }
        }

        protected override void OnStart()
        {
            base.OnStart();
            _ticketPriceCaption.text = AppConfig.Texts.StadiumFacilitiesScreen.TicketPriceCaption;
            _happinessCaption.text = AppConfig.Texts.StadiumFacilitiesScreen.SatisfactionCaption;
            _backButton.PointerClick.AddListener(OnBackButtonClicked);
            _upgradeButton.PointerClick.AddListener(OnUpgradeButtonClicked);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _backButton.PointerClick.RemoveListener(OnBackButtonClicked);
            _upgradeButton.PointerClick.RemoveListener(OnUpgradeButtonClicked);

            if (_upgradeWindow != null)
            {
                _upgradeWindow.Closed -= OnUpgradeWindowClosed;
            }
        }

        protected override void OnPopUpStart(object[] args)
        {
            base.OnPopUpStart(args);
            // The listener is removed in OnClosed.
            _slider.onValueChanged.AddListener(OnTicketPriceChanged);
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            _slider.onValueChanged.RemoveListener(OnTicketPriceChanged);
            // Saves on close, so every price set through the slider while the window was open is
            // stored together.
            UpdatedAppModel.Instance.StadiumFacilities.Save(StorageType.Documents);
        }

        protected override void OnPopUpWindowModelApplied(StadiumFacility model)
        {
            base.OnPopUpWindowModelApplied(model);
            if (model == null)
            {
                return;
            }
            
            _mainCaption.text = string.Format(AppConfig.Texts.StadiumFacilitiesScreen.MainCaption, model.GetFacilityName());
            // The sprite name is "Goods" followed by the facility Type as a string. SetNativeSize
            // then sizes the image to that sprite.
            _goodsIcon.sprite = Resources.Load<Sprite>(string.Format(kGoodsNameFormat, model.Type));
            _goodsIcon.SetNativeSize();
            _facilityView.Model = model;
        }

        protected override void OnPopUpWindowModelChanged(StadiumFacility model)
        {
            // The range is set before the value because a Slider clamps its value to the current
            // range. With an old maximum of 10 and a price of 25, setting the value first would
            // leave it at 10.
            _slider.minValue = 0;
            _slider.maxValue = model.MaxPrice;
            _slider.value = model.TicketPrice;
			// The button is hidden whenever the facility reports it cannot be upgraded.
			_upgradeButton.gameObject.SetActive(model.CanBeUpgraded());
			UpdateTicketTexts();
        }

        private void UpdateTicketTexts()
        {
            _ticketPrice.text = string.Format(AppConfig.Texts.FundsFormat, PopUpWindowModel.GetUserFriendlyTicketPrice());
            _happiness.text = string.Format(AppConfig.Texts.PercentageFormat, PopUpWindowModel.GetUserFriendlyFanReaction());
            _happiness.color = PopUpWindowModel.FanReaction.GetColorsByHappiness();
        }

        private void OnTicketPriceChanged(float ticketPrice)
        {
            // The raw float from the slider goes straight to the facility, and the texts are then
            // rebuilt from the facility's own user-friendly values.
            PopUpWindowModel.SetTicketPrice(ticketPrice);
            UpdateTicketTexts();
        }

        private void OnBackButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
            // The back button closes the window through the same path as the Android back key.
            OnAndroidBackButtonDown();
        }

        private void OnUpgradeButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
            _upgradeWindow = MonoSingleton<FootbalTycoon.UI.Components.PopUpController>.Instance
                .CreateOverlayWindowWithModel<StadiumFacilityUpgradeWindow>(PopUpWindowModel);
            _upgradeWindow.Closed += OnUpgradeWindowClosed;
        }

        private void OnUpgradeWindowClosed(PopUpWindowController window)
        {
            _upgradeWindow.Closed -= OnUpgradeWindowClosed;
            // Applies the current model again through OnApplyModel after the upgrade overlay
            // closes.
            OnApplyModel(PopUpWindowModel);
        }
    }
}
