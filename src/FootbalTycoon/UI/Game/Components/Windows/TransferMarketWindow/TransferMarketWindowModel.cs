/*
 * Holds the window's filtered view of a UserTransferMarket. Offers holds the market offers that
 * pass IsShown, and OffersDataProvider wraps one cell model per offer for the table. UpdateOffers
 * rebuilds both from the market, and IsOutdated compares a fresh filtering with the stored list.
 */
using System.Collections.Generic;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components.Table;
using FootbalTycoon.UI.Game.Components.Windows.TransferMarketWindow.TransferMarketTable;
using System.Linq;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.Windows.TransferMarketWindow
{
    /// <summary>
    /// The market's offers the window lists, filtered by role; PlayerRole.None lets every role
    /// through.
    /// </summary>
    public sealed class TransferMarketWindowModel : Observable
    {
        public UserTransferMarket TransferMarket;
        public PlayerRole Role;
        public PlayerRole SecondaryRole;
        public List<TransferMarketOffer> Offers;
        public VirtualLocalDataProvider OffersDataProvider;

        public static TransferMarketWindowModel CreateTransferMarketWindowModel(UserTransferMarket transferMarket,
            PlayerRole role, PlayerRole secondaryRole)
        {
            var model = new TransferMarketWindowModel();
            model.TransferMarket = transferMarket;
            model.Role = role;
            model.SecondaryRole = secondaryRole;
            // Filled at creation, so Offers and OffersDataProvider are set before the factory
            // returns.
            model.UpdateOffers();

            return model;
        }

        /// <summary>
        /// True once the market replaced an offer the list still shows, or brought one in that
        /// passes the filter.
        /// </summary>
        public bool IsOutdated
        {
            // SequenceEqual compares in order, so the same offers in a new order, one dropped or
            // one added all count as outdated.
            get { return !TransferMarket.Offers.Where(IsShown).ToList().SequenceEqual(Offers); }
        }

        public void UpdateOffers()
        {
            Offers = TransferMarket.Offers.Where(IsShown).ToList();

            var list = Offers.Select(o => new TransferMarketOfferCellModel(o, UpdatedAppModel.Instance.Team))
                .Cast<TableCellModel>().ToList();
            OffersDataProvider = new VirtualLocalDataProvider(list.Count, list.Count, list.Count, 1,
                typeof(TransferMarketOfferCellModel), list);
        }

        private bool IsShown(TransferMarketOffer offer)
        {
            // Both filters must pass, and None switches a filter off. For example, with Role None
            // and SecondaryRole None every offer is shown.
            return (Role == PlayerRole.None || offer.Player.Role == Role) &&
                   (SecondaryRole == PlayerRole.None || offer.Player.SecondaryRole == SecondaryRole);
        }
    }
}
