using System;
using SyroLio.Core;

namespace FootbalTycoon.Domain
{
    /// <summary>
    /// A player on the transfer market for a limited time. CurrentPrice is the highest bid;
    /// bidding costs it plus the player's season wage.
    /// </summary>
    [Serializable]
    public sealed class TransferMarketOffer : Observable
    {
        public Player Player;
        public int TradeSeconds;
        public int OutbidTimes;
        public long CurrentPrice;
        /// <summary>
        /// The team whose bid leads, null while nobody has bid.
        /// </summary>
        public Team WinningBid;

        public long TotalPrice => CurrentPrice + Player.GetSeasonWage();

        public TransferMarketOffer()
        {
        }

        public TransferMarketOffer(Player player, int tradeSeconds, int outbidTimes)
        {
            Player = player;
            TradeSeconds = tradeSeconds;
            OutbidTimes = outbidTimes;
            CurrentPrice = player.GetPrice();
        }
    }
}
