using System;
using System.Collections.Generic;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Configs
{
    public sealed class TeamConfig : UnityConfig<TeamConfig, JSonSerializationPolicy>
    {
        /// <summary>
        /// How long before the next round the squad size is checked.
        /// </summary>
        public TimeSpan PlayerQuantityCheckTimeDelta = new TimeSpan(1, 0, 0, 0);
        /// <summary>
        /// League rounds after which transfer offers come.
        /// </summary>
        public List<int> TransferOfferByRoundIndexes = new List<int>() {3, 8, 13};
        /// <summary>
        /// Chances from 0 to 1: a draw at or below the first sends both kinds of offer, one at or
        /// below the second makes two scout offers.
        /// </summary>
        public float TransferOfferDoubleChance = 0.3f;
        public float TransferOfferTwoPlayersChance = 0.5f;
        public long CoachReplacePrice = 5000;
        /// <summary>
        /// Range of the percent by which a transfer offer's price is above the player's price, or a
        /// scout offer's below it.
        /// </summary>
        public int TransferOfferMinPercent = 10;
        public int TransferOfferMaxPercent = 30;
    }
}
