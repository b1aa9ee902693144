using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Configs
{
    public sealed class TransferMarketConfig : UnityConfig<TransferMarketConfig, JSonSerializationPolicy>
    {
        public int TradeOffersCount = 5;
        /// <summary>
        /// Real seconds an offer stays on the market, both ends included.
        /// </summary>
        public int MinTradeDurationSeconds = 60;
        public int MaxTradeDurationSeconds = 300;
        /// <summary>
        /// Chance from 0 to 1 that other clubs outbid the user, here 30 percent.
        /// </summary>
        public float OutbidChance = 0.3f;
        public int MinOutbidTimes = 1;
        public int MaxOutbidTimes = 3;
    }
}
