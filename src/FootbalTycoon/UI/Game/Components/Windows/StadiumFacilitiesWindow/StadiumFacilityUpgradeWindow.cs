/*
 * Drives the pop-up for upgrading one stadium facility to its next level. When the window's model
 * changes, it shows the current and next-level ticket price and satisfaction, a preview of the
 * next level, and the upgrade cost coloured by whether the user can afford it. Clicking Upgrade
 * with enough money charges the user, records the upgrade time, upgrades and saves the facility
 * and user data, and closes the window once the maximum level is reached. Without enough money it
 * opens the shop as an overlay instead, and marks the model changed when the shop closes.
 */
using SyroLio.Core;
using FootbalTycoon.Components;
using FootbalTycoon.Components.Flurry;
using FootbalTycoon.Domain;
using FootbalTycoon.Domain.Model;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.ShopWindow;
using SyroLio.Data;
using TMPro;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.StadiumFacilitiesWindow
{
	public sealed class StadiumFacilityUpgradeWindow : PopUpWindowControllerWithModel<StadiumFacility>
	{
		#region VARIABLES

		[UnityEngine.SerializeField] private FacilityView                     _facilityView;
		[UnityEngine.SerializeField] private TextMeshProUGUI                  _ticketPriceCaption;
		[UnityEngine.SerializeField] private TextMeshProUGUI                  _currentTicketPrice;
		[UnityEngine.SerializeField] private TextMeshProUGUI                  _updatedTicketPrice;
		[UnityEngine.SerializeField] private TextMeshProUGUI                  _satisfactionCaption;
		[UnityEngine.SerializeField] private TextMeshProUGUI                  _currentSatisfaction;
		[UnityEngine.SerializeField] private TextMeshProUGUI                  _updatedSatisfaction;
		[UnityEngine.SerializeField] private TextMeshProUGUI                  _priceCaption;
		[UnityEngine.SerializeField] private TextMeshProUGUI                  _price;
		[UnityEngine.SerializeField] private ExtendedButton                  _upgradeButton;
		[UnityEngine.SerializeField] private ExtendedButton                  _backButton;
		/// <summary>
		/// Held only so the Closed subscription can be removed in OnReleaseResources if the window
		/// is released while the shop is still open.
		/// </summary>
		private                              PopUpWindowContainer           _shopWindow;

		#endregion

		#region OVERRIDED METHODS

		protected override void OnStart()
		{
			base.OnStart();

			_ticketPriceCaption.text = AppConfig.Texts.StadiumFacilitiesScreen.MaxTickerPriceCaption;
			_priceCaption.text       = AppConfig.Texts.StadiumFacilitiesScreen.PriceCaption;
			_satisfactionCaption.text = AppConfig.Texts.StadiumFacilitiesScreen.SatisfactionBonusCaption;

			_upgradeButton.PointerClick.AddListener(OnUpgradeButtonClicked);
			_backButton.PointerClick.AddListener(OnBackButtonClicked);
		}

		private void OnBackButtonClicked()
		{
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick, false);
			Close();
		}

		/// <summary>
		/// Unsubscribes from exactly what OnStart and the shop-opening branch subscribed to.
		/// </summary>
		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			_upgradeButton.PointerClick.RemoveListener(OnUpgradeButtonClicked);
			_backButton.PointerClick.RemoveListener(OnBackButtonClicked);

			if (_shopWindow != null) {
				_shopWindow.Closed -= OnShopWindowClosed;
			}
		}

		protected override void OnPopUpWindowModelChanged(StadiumFacility model)
		{
			// A facility that cannot be upgraded leaves all the labels as they were.
			if (!model.CanBeUpgraded()) {
				return;
			}
			// The preview is a copy of the current model one level higher, so the real facility is
			// not changed just to draw it.
			_facilityView.Model = new StadiumFacility(PopUpWindowModel) { Level = PopUpWindowModel.Level + 1 };
			_currentTicketPrice.text = string.Format(AppConfig.Texts.FundsFormat, model.GetUserFriendlyMaxPrice());
			_updatedTicketPrice.text = string.Format(AppConfig.Texts.FundsFormat, model.GetUserFriendlyMaxPrice(model.Level + 1));
			_currentSatisfaction.text = string.Format(AppConfig.Texts.PercentageFormat, model.GetUserFriendlyFanReaction());
			_updatedSatisfaction.text = string.Format(AppConfig.Texts.PercentageFormat, model.GetUserFriendlyFanReaction(model.Level + 1));
			_price.text = string.Format(AppConfig.Texts.FundsFormat, UIService.FormatNumberWithThousandSeparator(model.GetUpgradeCost()));
			// The cost shows in the positive colour when affordable and in the negative colour
			// when not, using the same check as the Upgrade button.
			_price.color = IsEnoughMoneyForUpgrade()
				? AppConfig.Colors.PositiveSatisfactionColor
				: AppConfig.Colors.NegativeSatisfactionColor;
		}

		#endregion

		#region HANDLERS

		private void OnUpgradeButtonClicked()
		{
			// The attempt is logged before any money is spent, with whether it was affordable and
			// the facility name followed by its level before the upgrade.
			FlurryController.Instance.LogPurchaseInGame(IsEnoughMoneyForUpgrade(),
				string.Format("{0}{1}", PopUpWindowModel.GetFacilityName(),PopUpWindowModel.Level));

			if (IsEnoughMoneyForUpgrade()) {
				// Stopping the build effect first makes rapid repeated upgrades restart the sound.
				MonoSingleton<SoundManager>.Instance.StopEffect(SoundEffect.Build);
				MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.Build, false);
				UserService.ConsumeMoney(PopUpWindowModel.GetUpgradeCost(), true);

				// The upgrade and news times both take the current game time.
				UpdatedAppModel.Instance.User.LastStadiumFacilityUpgradeTime = UpdatedAppModel.Instance.User.CurrentGameTime;
				UpdatedAppModel.Instance.User.LastStadiumFacilityNewsTime =
					UpdatedAppModel.Instance.User.CurrentGameTime;
				UpdatedAppModel.Instance.User.SetChanged();

				// The cost is charged first, so it is the price of the level being left; the model
				// is then marked changed after Upgrade, so observers see the new level.
				PopUpWindowModel.Upgrade();
				PopUpWindowModel.SetChanged();
				UpdatedAppModel.Instance.StadiumFacilities.Save(StorageType.Documents);
				UpdatedAppModel.Instance.User.Save(StorageType.Documents);
				
				// At the maximum level there is nothing left to offer, so the window is dismissed
				// through the back-button path.
				if (PopUpWindowModel.Level == AppConfig.StadiumFacilities.MaxLevel) {
					OnAndroidBackButtonDown();
				}
			}
			else {
				MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick, false);
				_shopWindow = MonoSingleton<PopUpController>.Instance.CreateOverlayWindow<ShopWindowController>();
				_shopWindow.Closed += OnShopWindowClosed;
			}
		}

		#endregion

		#region UTILS

		private bool IsEnoughMoneyForUpgrade()
		{
			return UserService.IsEnoughMoneyForPurchase(PopUpWindowModel.GetUpgradeCost());
		}

		/// <summary>
		/// Unsubscribes itself so each shop window fires this once, then marks the model changed so
		/// the cost colour can be checked again against the new balance.
		/// </summary>
		private void OnShopWindowClosed(PopUpWindowController window)
		{
			window.Closed        -= OnShopWindowClosed;
			PopUpWindowModel.SetChanged();
		}

		#endregion
	}
}
