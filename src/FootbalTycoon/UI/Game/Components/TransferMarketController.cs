using System;
using System.Linq;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.Services;
using SyroLio.Core;
using SyroLio.Data;

namespace FootbalTycoon.UI.Game.Components
{
    /// <summary>
    /// Runs the transfer market's clock: other clubs outbid the user's bids, and offers whose time
    /// is up go to the winning team and are replaced by new ones.
    /// </summary>
    public sealed class TransferMarketController
    {
        private readonly UserTransferMarket _model;

        public TransferMarketController(UserTransferMarket model) => _model = model;

        /// <summary>
        /// Called every real second with the seconds passed.
        /// </summary>
        public void UpdateTime(DateTime currentDate, int seconds)
        {
            var changed = false;
            foreach (var outbid in _model.Outbids.ToList())
            {
                outbid.Time -= seconds;
                if (outbid.Time <= 0)
                {
                    Outbid(outbid.Offer);
                    changed = true;
                }
            }

            for (var i = 0; i < _model.Offers.Count; i++)
            {
                var offer = _model.Offers[i];
                offer.TradeSeconds -= seconds;
                if (offer.TradeSeconds > 0)
                {
                    continue;
                }

                if (offer.WinningBid != null)
                {
                    // A loaded market holds its own copy of the bidding team; the player joins the
                    // app's team of the same Id.
                    var team = UpdatedAppModel.Instance.Team.Id == offer.WinningBid.Id
                        ? UpdatedAppModel.Instance.Team
                        : offer.WinningBid;
                    new TeamController(team).AddNewPlayer(Player.CreatePlayer(offer.Player, team, currentDate));
                    NewsService.LogNews(NewsEventType.BidWin, false);
                    _model.RemoveOutbid(offer);
                }

                _model.Offers[i] = UserTransferMarket.CreateTransferMarketOffer(currentDate);
                changed = true;
            }

            if (changed)
            {
                _model.SetChanged();
                _model.Save(StorageType.Documents);
                UpdatedAppModel.Instance.Team.Save();
                UpdatedAppModel.Instance.User.Save();
            }
        }

        /// <summary>
        /// The team's bid leads. An offer that other clubs still bid on gets an outbid at a random
        /// second before it ends.
        /// </summary>
        public void Bid(TransferMarketOffer offer, Team team)
        {
            offer.WinningBid = team;
            if (offer.OutbidTimes > 0 && offer.TradeSeconds > 1)
            {
                _model.AddOutbid(offer, MathUtil.random(1, offer.TradeSeconds - 1));
            }

            _model.SetChanged();
        }

        public void CancelBid(TransferMarketOffer offer, Team team)
        {
            offer.WinningBid = null;
            _model.RemoveOutbid(offer);
            _model.SetChanged();
        }

        /// <summary>
        /// Another club takes the lead at a higher price; the user gets back the price of his bid,
        /// as on a cancel, and may bid again.
        /// </summary>
        private void Outbid(TransferMarketOffer offer)
        {
            _model.RemoveOutbid(offer);
            UserService.AddMoney(offer.CurrentPrice);
            offer.WinningBid = null;
            offer.OutbidTimes--;
            offer.CurrentPrice += (long) (offer.CurrentPrice * AppConfig.TransferMarket.OutbidPriceIncrease);
            NewsService.LogNews(NewsEventType.BidLose, false);
        }
    }
}
