/*
 * News defaults held as public fields of a sealed UnityConfig subclass with no logic.
 */
using System;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Configs
{
    public sealed class NewsConfig : UnityConfig<NewsConfig, JSonSerializationPolicy>
    {
        public const string FILE_URL = "https://configs.example/s/placeholder/NewsConfig.json?dl=1";

        public float PriceChangeFanReactionRatio = 1.1f;
        /// <summary>
        /// The four-argument TimeSpan takes days first, so this is 7 days.
        /// </summary>
        public TimeSpan UnreadNewsPopUpFrequency = new TimeSpan(7, 0, 0, 0);
        public int UnreadNewsThreshold = 9;
    }
}
