/*
 * Shows one transfer-market offer in a table row and turns its three buttons into events that
 * carry the cell itself, so the window reads the offer from CellModel. OnCellModelChanged redraws
 * every field from the model and runs again whenever the model is marked changed, which is how the
 * time left counts down. IsUserBid decides which buttons and which marker show.
 */
using System;
using FootbalTycoon.Enums;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Components.Table;
using FootbalTycoon.UI.Game.Components.Windows.TeamWindow.TeamPlayersListTab.PlayersTable;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.TransferMarketWindow.TransferMarketTable
{
	/// <summary>
	/// One market offer: the player, his price and the time left; bid and buy while the user has no
	/// bid on him, cancel while the user's bid leads.
	/// </summary>
	public sealed class TransferMarketOfferCellController : TableCellController<TransferMarketOfferCellModel>
	{
		[SerializeField] private TextMeshProUGUI _roleCaption;
		[SerializeField] private TextMeshProUGUI _playerName;
		[SerializeField] private TextMeshProUGUI _age;
		[SerializeField] private TextMeshProUGUI _fitness;
		[SerializeField] private RatingIndicatorController _ratingIndicatorController;
		[SerializeField] private TextMeshProUGUI _priceCaption;
		[SerializeField] private TextMeshProUGUI _price;
		[SerializeField] private TextMeshProUGUI _timeLeft;
		[SerializeField] private GameObject _userBidGameObject;
		[SerializeField] private ExtendedButton _bidButton;
		[SerializeField] private ExtendedButton _cancelBidButton;
		[SerializeField] private ExtendedButton _buyButton;
		[SerializeField] private TextMeshProUGUI _buyButtonText;

		public event Action<TransferMarketOfferCellController> BidClicked;
		public event Action<TransferMarketOfferCellController> CancelBidClicked;
		public event Action<TransferMarketOfferCellController> BuyClicked;

		protected override void OnStart()
		{
			base.OnStart();

			_priceCaption.text = AppConfig.Texts.PlayerInfoWindow.BuyPriceCaption;
			_buyButtonText.text = AppConfig.Texts.PlayerInfoWindow.PurchaseButton;
			// Added on start and removed in OnReleaseResources, so each button keeps a single
			// listener for the cell's lifetime.
			_bidButton.PointerClick.AddListener(OnBidButtonClicked);
			_cancelBidButton.PointerClick.AddListener(OnCancelBidButtonClicked);
			_buyButton.PointerClick.AddListener(OnBuyButtonClicked);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			_bidButton.PointerClick.RemoveListener(OnBidButtonClicked);
			_cancelBidButton.PointerClick.RemoveListener(OnCancelBidButtonClicked);
			_buyButton.PointerClick.RemoveListener(OnBuyButtonClicked);
		}

		protected override void OnCellModelChanged(TransferMarketOfferCellModel cellModel)
		{
			var player = cellModel.Offer.Player;
			_roleCaption.text = player.Role.GetShortenedRoleName();
			_playerName.text = player.ShortenedFullName;
			_age.text = player.CurrentAge.ToString();
			// The cast truncates, so a fitness of 87.9 shows as 87.
			_fitness.text = ((int)player.CurrentFitness).ToString();
			_ratingIndicatorController.SetRating(player.Rating);
			_price.text = string.Format(AppConfig.Texts.FundsFormat,
				UIService.FormatNumberWithThousandSeparator(cellModel.Offer.TotalPrice));
			// Negative seconds are clamped to 0, so a finished offer shows 0:00. Only the minutes
			// and seconds components are printed, so 125 seconds shows as 2:05.
			_timeLeft.text = TimeSpan.FromSeconds(Math.Max(0, cellModel.Offer.TradeSeconds)).ToString(@"m\:ss");

			// While the user's bid is set, the marker and Cancel show and Bid and Buy are hidden;
			// otherwise it is the reverse.
			var isUserBid = cellModel.IsUserBid;
			_userBidGameObject.SetActive(isUserBid);
			_bidButton.gameObject.SetActive(!isUserBid);
			_buyButton.gameObject.SetActive(!isUserBid);
			_cancelBidButton.gameObject.SetActive(isUserBid);
		}

		protected override void OnApplyEmptyCellModel()
		{
			_roleCaption.text = string.Empty;
			_playerName.text = string.Empty;
			_age.text = string.Empty;
			_fitness.text = string.Empty;
			_price.text = string.Empty;
			_timeLeft.text = string.Empty;
			_userBidGameObject.SetActive(false);
		}

		private void OnBidButtonClicked()
		{
			ActionUtils.SafeInvoke(BidClicked, this);
		}

		private void OnCancelBidButtonClicked()
		{
			ActionUtils.SafeInvoke(CancelBidClicked, this);
		}

		private void OnBuyButtonClicked()
		{
			ActionUtils.SafeInvoke(BuyClicked, this);
		}
	}
}
