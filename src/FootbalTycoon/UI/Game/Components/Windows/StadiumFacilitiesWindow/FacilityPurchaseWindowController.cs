/*
 * Runs the popup for buying a facility. Each time the model is flagged changed, the view is
 * redrawn with a copy set one level higher, the ticket limit of that level, and the cost in green
 * or red depending on the money held. A purchase that can be afforded charges the cost, stamps the
 * user's game time, upgrades the facility, saves both, and closes. One that can't be afforded
 * opens the shop instead, and closing the shop flags the model so the price colour is checked
 * again.
 */
using FootbalTycoon.Components.Flurry;
using FootbalTycoon.Domain;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.ShopWindow;
using SyroLio.Core;
using SyroLio.Data;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.StadiumFacilitiesWindow
{
	/// <summary>
	/// Popup for buying a facility not owned yet: it shows the first level's ticket limit and the
	/// price, and charges the price or opens the shop.
	/// </summary>
	public sealed class FacilityPurchaseWindowController : PopUpWindowControllerWithModel<StadiumFacility>
	{
		/// <summary>
		/// Receives only the copy built in OnPopUpWindowModelChanged, never the facility being
		/// bought.
		/// </summary>
		[SerializeField] private FacilityView _facilityView;
		[SerializeField] private TextMeshProUGUI _caption;
		[SerializeField] private TextMeshProUGUI _ticketPriceCaption;
		[SerializeField] private TextMeshProUGUI _ticketPrice;
		[SerializeField] private TextMeshProUGUI _priceCaption;
		[SerializeField] private TextMeshProUGUI _price;
		[SerializeField] private TextMeshProUGUI _purchaseButtonText;
		[SerializeField] private ExtendedButton _purchaseButton;
		[SerializeField] private ExtendedButton _backButton;

		/// <summary>
		/// Set when the shop is opened from this popup, so OnReleaseResources can detach
		/// OnShopWindowClosed if the popup goes away first.
		/// </summary>
		private PopUpWindowContainer _shopWindow;

		protected override void OnStart()
		{
			base.OnStart();
			// The static captions are set once at start; the values change with the model.
			_ticketPriceCaption.text = AppConfig.Texts.PurchaseFacilityScreen.StadiumFacilityStatCaption;
			_priceCaption.text = AppConfig.Texts.PurchaseFacilityScreen.PriceCaption;
			_purchaseButtonText.text = AppConfig.Texts.PurchaseFacilityScreen.PurchaseButtonCaption;
			_purchaseButton.PointerClick.AddListener(OnPurchaseButtonClicked);
			_backButton.PointerClick.AddListener(OnBackButtonClicked);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			_purchaseButton.PointerClick.RemoveListener(OnPurchaseButtonClicked);
			_backButton.PointerClick.RemoveListener(OnBackButtonClicked);

			if (_shopWindow != null)
			{
				_shopWindow.Closed -= OnShopWindowClosed;
			}
		}

		protected override void OnPopUpWindowModelChanged(StadiumFacility model)
		{
			// The view previews the first level on a copy, as the upgrade window does.
			_facilityView.Model = new StadiumFacility(model) { Level = model.Level + 1 };
			_caption.text = string.Format(AppConfig.Texts.PurchaseFacilityScreen.Caption, model.GetFacilityName());
			// The limit shown is that of Level + 1, which matches the level the copy above is set
			// to.
			_ticketPrice.text = string.Format(AppConfig.Texts.FundsFormat, model.GetUserFriendlyMaxPrice(model.Level + 1));
			_price.text = string.Format(AppConfig.Texts.FundsFormat, UIService.FormatNumberWithThousandSeparator(model.GetUpgradeCost()));
			// Affordability is asked again on every redraw, so a balance that changes while the
			// popup is open recolours the price on the next SetChanged.
			_price.color = IsEnoughMoneyForPurchase()
				? AppConfig.Colors.PositiveSatisfactionColor
				: AppConfig.Colors.NegativeSatisfactionColor;
		}

		private void OnPurchaseButtonClicked()
		{
			// Every click is logged with whether it could be afforded and a label of facility name
			// followed by the current level. The label uses the level before any upgrade.
			FlurryController.Instance.LogPurchaseInGame(IsEnoughMoneyForPurchase(),
				string.Format("{0}{1}", PopUpWindowModel.GetFacilityName(), PopUpWindowModel.Level));

			if (IsEnoughMoneyForPurchase())
			{
				// Stopping the build effect first makes repeated purchases restart the sound
				// rather than play over it.
				MonoSingleton<SoundManager>.Instance.StopEffect(SoundEffect.Build);
				MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.Build, false);
				UserService.ConsumeMoney(PopUpWindowModel.GetUpgradeCost(), true);

				// Both the upgrade time and the news time are set to the current game time, and
				// the user is flagged changed before the save below.
				UpdatedAppModel.Instance.User.LastStadiumFacilityUpgradeTime = UpdatedAppModel.Instance.User.CurrentGameTime;
				UpdatedAppModel.Instance.User.LastStadiumFacilityNewsTime = UpdatedAppModel.Instance.User.CurrentGameTime;
				UpdatedAppModel.Instance.User.SetChanged();

				// Upgrade runs after the charge, so the cost taken is the one that was shown.
				// Facilities and user are then both saved to Documents storage before the popup
				// closes.
				PopUpWindowModel.Upgrade();
				PopUpWindowModel.SetChanged();
				UpdatedAppModel.Instance.StadiumFacilities.Save(StorageType.Documents);
				UpdatedAppModel.Instance.User.Save(StorageType.Documents);
				Close();
			}
			else
			{
				MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick, false);
				// When the money is not enough, nothing is charged; the shop opens as an overlay
				// on top of this popup.
				_shopWindow = MonoSingleton<PopUpController>.Instance.CreateOverlayWindow<ShopWindowController>();
				_shopWindow.Closed += OnShopWindowClosed;
			}
		}

		private void OnBackButtonClicked()
		{
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick, false);
			// Uses the same path as the Android back button, so both ways out behave alike.
			OnAndroidBackButtonDown();
		}

		private bool IsEnoughMoneyForPurchase()
		{
			// Compares the money held with GetUpgradeCost, the same figure shown in _price and
			// charged on purchase.
			return UserService.IsEnoughMoneyForPurchase(PopUpWindowModel.GetUpgradeCost());
		}

		private void OnShopWindowClosed(PopUpWindowController window)
		{
			window.Closed -= OnShopWindowClosed;
			// The purchase isn't retried; the model is only flagged so the price colour reflects
			// any money gained in the shop.
			PopUpWindowModel.SetChanged();
		}
	}
}
