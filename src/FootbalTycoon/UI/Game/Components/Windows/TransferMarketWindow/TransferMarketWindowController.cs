/*
 * Shows a TransferMarketWindowModel in a table and keeps it current with a scheduled update every
 * second. Whenever the model is marked changed, the role caption, the empty-list caption and a new
 * TableModel are built from it. Cells that become visible get their click events hooked to the
 * bid, cancel and buy handlers. Each handler acts through MainSingletonController, saves, and then
 * calls RefreshOffers, which rebuilds the filtered list and marks the model changed so the table
 * reloads. Closing stops the updates, unhooks the visible cells and empties the table.
 */
using System.Collections.Generic;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Components.Table;
using FootbalTycoon.UI.Game.Components.Windows.TransferMarketWindow.TransferMarketTable;
using FootbalTycoon.Domain;
using LinqTools;
using SyroLio.Core;
using SyroLio.Data;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.TransferMarketWindow
{
    /// <summary>
    /// The transfer market: the offers with their prices and time left, refreshed every second as
    /// the market runs; a bid (charged at once, refunded on cancel or outbid), a cancel, or an
    /// immediate buy at the offer's total price.
    /// </summary>
    public sealed class TransferMarketWindowController : PopUpWindowControllerWithModel<TransferMarketWindowModel>
    {
        /// <summary>
        /// Seconds between scheduled updates, which is also the rate at which the time left of
        /// visible offers is redrawn.
        /// </summary>
        private const float kRefreshInterval = 1f;

        #region Fields

        [SerializeField] private Table _table;
        [SerializeField] private ExtendedButton _backButton;
        [SerializeField] private TextMeshProUGUI _backButtonText;
        [SerializeField] private ExtendedButton _roleFilterButton;
        [SerializeField] private TextMeshProUGUI _roleFilter;
        [SerializeField] private TextMeshProUGUI _noOffersCaption;

        #endregion

        public Table Table => _table;

        protected override void OnStart()
        {
            base.OnStart();

            _backButtonText.text = AppConfig.Texts.TeamScreen.BackButton;
            _noOffersCaption.text = AppConfig.Texts.TeamScreen.NoOffersAvailableCaption;
            _backButton.PointerClick.AddListener(OnBackButtonClicked);
            _roleFilterButton.PointerClick.AddListener(OnRoleFilterButtonClicked);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            _backButton.PointerClick.RemoveListener(OnBackButtonClicked);
            _roleFilterButton.PointerClick.RemoveListener(OnRoleFilterButtonClicked);
        }

        protected override void OnPopUpStart(object[] args)
        {
            base.OnPopUpStart(args);

            // The table was filled when the model came, before this subscription; it is filled
            // again so its cells are listened to.
            _table.CellsBecameVisible += OnTableCellsBecameVisible;
            PopUpWindowModel.SetChanged();
            ScheduleUpdate(kRefreshInterval, true);
        }

        protected override void OnClosed()
        {
            base.OnClosed();

            // Stops the ticks first, then unhooks the cells still visible, which would otherwise
            // keep calling this window's handlers.
            UnscheduleUpdate();
            foreach (var cell in _table.GetVisibleViewsList().Cast<TransferMarketOfferCellController>())
            {
                Unsubscribe(cell);
            }

            _table.CellsBecameVisible -= OnTableCellsBecameVisible;
            _table.Model = null;
            _table.ReloadTable();
        }

        protected override void OnPopUpWindowModelChanged(TransferMarketWindowModel model)
        {
            _roleFilter.text = model.Role.GetRoleName();
            _noOffersCaption.gameObject.SetActive(model.Offers.Count == 0);
            // A new TableModel is built on every change, so any change to the list shows up as a
            // full reload of the table.
            _table.Model = new TableModel(model.OffersDataProvider, 1, typeof(TransferMarketOfferCompositeCell));
        }

        /// <summary>
        /// The market ticks every second: a changed list is rebuilt, otherwise the shown offers
        /// refresh their time left and bid state.
        /// </summary>
        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();

            // Without a model there is nothing to compare or redraw.
            if (PopUpWindowModel == null)
            {
                return;
            }

            if (PopUpWindowModel.IsOutdated)
            {
                RefreshOffers();
                return;
            }

            foreach (var cell in _table.GetVisibleViewsList())
            {
                // Marking a cell's model changed makes that cell's OnCellModelChanged run again
                // with the same offer. This refreshes the time left and the buttons without
                // rebuilding the table.
                cell.Model.SetChanged();
            }
        }

        private void RefreshOffers()
        {
            // UpdateOffers replaces Offers and the data provider. SetChanged then leads to
            // OnPopUpWindowModelChanged, which gives the table a new TableModel built from them.
            PopUpWindowModel.UpdateOffers();
            PopUpWindowModel.SetChanged();
        }

        private void Unsubscribe(TransferMarketOfferCellController cell)
        {
            cell.BidClicked -= OnBidClicked;
            cell.CancelBidClicked -= OnCancelBidClicked;
            cell.BuyClicked -= OnBuyClicked;
        }

        private void SaveMarket()
        {
            // Saves the market to documents storage and then the user, after a bid, a cancel or a
            // buy.
            PopUpWindowModel.TransferMarket.Save(StorageType.Documents);
            UpdatedAppModel.Instance.User.Save();
        }

        #region Handlers

        private void OnTableCellsBecameVisible(IEnumerable<TableCell> cells)
        {
            foreach (var cell in cells.Cast<TransferMarketOfferCellController>())
            {
                // Removing first keeps a single handler per event when a cell becomes visible
                // again. Removing a handler that is not attached does nothing.
                Unsubscribe(cell);
                cell.BidClicked += OnBidClicked;
                cell.CancelBidClicked += OnCancelBidClicked;
                cell.BuyClicked += OnBuyClicked;
            }
        }

        private void OnBidClicked(TransferMarketOfferCellController cell)
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);

            MonoSingleton<MainSingletonController>.Instance.MakeBidOnPlayer(cell.CellModel.Offer);
            SaveMarket();
            RefreshOffers();
        }

        private void OnCancelBidClicked(TransferMarketOfferCellController cell)
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);

            MonoSingleton<MainSingletonController>.Instance.CancelBid(cell.CellModel.Offer);
            SaveMarket();
            RefreshOffers();
        }

        /// <summary>
        /// The player joins the club at once (the reserves when the line-up is full) and a new
        /// offer takes his place on the market.
        /// </summary>
        private void OnBuyClicked(TransferMarketOfferCellController cell)
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);

            var offer = cell.CellModel.Offer;
            MonoSingleton<MainSingletonController>.Instance.PurchasePlayer(offer.Player, offer.TotalPrice);

            var market = PopUpWindowModel.TransferMarket;
            // RemoveOutbid runs on the bought offer while it is still in the list. A new offer,
            // created at the user's current game time, then takes the same index, so the market
            // keeps its size and order.
            market.RemoveOutbid(offer);
            market.Offers[market.Offers.IndexOf(offer)] =
                UserTransferMarket.CreateTransferMarketOffer(UpdatedAppModel.Instance.User.CurrentGameTime);
            // Marks the market itself changed, apart from the window model, before the team, the
            // market and the user are saved.
            market.SetChanged();

            UpdatedAppModel.Instance.Team.Save();
            SaveMarket();
            RefreshOffers();
        }

        private void OnRoleFilterButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);

            // Steps through None and the field roles; Substitute and Bench are no player's role.
            var roles = EnumUtils.GetValues<PlayerRole>().Where(r => r != PlayerRole.Substitute && r != PlayerRole.Bench).ToList();
            // Picks the next role and wraps with the modulo, so the last role leads back to the
            // first. A role not in the list gives IndexOf -1 and so the first role. SecondaryRole
            // is left unchanged.
            PopUpWindowModel.Role = roles[(roles.IndexOf(PopUpWindowModel.Role) + 1) % roles.Count];
            RefreshOffers();
        }

        private void OnBackButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            Close();
        }

        #endregion
    }
}
