/*
 * Popup for a single luxury item. A model change redraws the icon, name, price, popularity worth
 * and purchase button; the buttons are wired on start and unwired on release. Each purchase press
 * is logged to Flurry along with whether the money sufficed. With enough money the item is paid
 * for, marked purchased, reported to the main controller and saved with the user, and then the
 * popup closes. Without enough money the shop opens as an overlay, and when that shop closes, the
 * item model gets SetChanged.
 */
using FootbalTycoon.Components.Flurry;
using FootbalTycoon.Domain;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.ShopWindow;
using SyroLio.Core;
using SyroLio.Data;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.LuxuryWindow
{
	/// <summary>
	/// Shows one luxury item's price and popularity worth; buying charges the price, marks the item
	/// owned and adds its popularity, and the luxury window then animates the gain.
	/// </summary>
	public sealed class LuxuryItemPurchaseWindowController : PopUpWindowControllerWithModel<LuxuryItem>
	{
		[SerializeField] private Image           _icon;
		[SerializeField] private Text            _name;
		[SerializeField] private Text            _priceCaption;
		[SerializeField] private Text            _price;
		[SerializeField] private Text            _worthCaption;
		[SerializeField] private Text            _worth;
		[SerializeField] private Text            _popularityPointsCaption;
		[SerializeField] private Text            _purchaseButtonText;
		[SerializeField] private ExtendedButton  _purchaseButton;
		[SerializeField] private ExtendedButton  _backButton;

		/// <summary>
		/// Set only when the shop is opened for lack of money. It is kept so that its Closed
		/// handler can be detached on release if this popup goes first.
		/// </summary>
		private PopUpWindowContainer _shopWindow;

		protected override void OnStart()
		{
			base.OnStart();

			_priceCaption.text = AppConfig.Texts.LuxuryWindow.PriceCaption;
			_worthCaption.text = AppConfig.Texts.LuxuryWindow.WorthCaption;
			_popularityPointsCaption.text = AppConfig.Texts.LuxuryWindow.PopularityPointsCaption;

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

		protected override void OnPopUpWindowModelChanged(LuxuryItem model)
		{
			_icon.sprite = Resources.Load<Sprite>(model.GetLuxuryItemImageName());
			_name.text = model.GetLuxuryItemName();
			_price.text = string.Format(AppConfig.Texts.FundsFormat, UIService.FormatNumberWithThousandSeparator(model.GetPurchaseCost()));
			// The price colour reflects affordability at the moment of drawing and changes only
			// when the model is drawn again.
			_price.color = IsEnoughMoneyForPurchase()
				? AppConfig.Colors.PositiveSatisfactionColor
				: AppConfig.Colors.NegativeSatisfactionColor;
			_worth.text = model.GetPopularity().ToString();
			_purchaseButtonText.text = model.IsPurchased
				? AppConfig.Texts.LuxuryWindow.LuxuryItemOwnedText
				: AppConfig.Texts.LuxuryWindow.PurchaseButton;
			// An owned item disables the button and shows the owned text, so this popup cannot buy
			// the same item twice.
			_purchaseButton.interactable = !model.IsPurchased;
		}

		private void OnPurchaseButtonClicked()
		{
			// Logging happens on every press, for a purchase and for a press without enough money
			// alike.
			FlurryController.Instance.LogPurchaseInGame(IsEnoughMoneyForPurchase(), PopUpWindowModel.GetLuxuryItemName());

			// Affordability is checked again at the press instead of being taken from the drawn
			// colour, so the decision uses the balance at that moment.
			if (IsEnoughMoneyForPurchase())
			{
				MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.PurchaseSellOperation);
				// The money is taken before the item is marked purchased and before the user is
				// saved, so the saved state includes both the cost and the ownership.
				UserService.ConsumeMoney(PopUpWindowModel.GetPurchaseCost(), false);
				PopUpWindowModel.Purchase();
				MonoSingleton<MainSingletonController>.Instance.PurchaseLuxuryItem(PopUpWindowModel.Type);
				// The user is marked changed before being saved to Documents storage.
				UpdatedAppModel.Instance.User.SetChanged();
				UpdatedAppModel.Instance.User.Save(StorageType.Documents);
				Close();
			}
			else
			{
				MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
				_shopWindow = MonoSingleton<PopUpController>.Instance.CreateOverlayWindow<ShopWindowController>();
				_shopWindow.Closed += OnShopWindowClosed;
			}
		}

		private void OnBackButtonClicked()
		{
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
			// Back uses the Android back handler, so both ways out behave alike.
			OnAndroidBackButtonDown();
		}

		private bool IsEnoughMoneyForPurchase()
		{
			return UserService.IsEnoughMoneyForPurchase(PopUpWindowModel.GetPurchaseCost());
		}

		private void OnShopWindowClosed(PopUpWindowController window)
		{
			// The handler detaches itself from the window it is given before calling SetChanged on
			// the item.
			window.Closed -= OnShopWindowClosed;
			PopUpWindowModel.SetChanged();
		}
	}
}
