/*
 * Lets callers pick boosts by tier and home flag. GetBoostItemsOfTier scans every GameBoostType
 * value and keeps those whose GameBoost attribute matches both arguments.
 */
using System;
using System.Collections.Generic;
using LinqTools;

namespace FootbalTycoon.Enums
{
    public class GameBoostAttribute : Attribute
    {
        /// <summary>
        /// Matches the highest tier used in GameBoostType.
        /// </summary>
        public const int MAXTIERS = 4;

        public int Tier;
        public bool IsHomeItem;

        public GameBoostAttribute(bool isHomeItem, int tier)
        {
            IsHomeItem = isHomeItem;
            Tier = tier;
        }

        public bool IsEqualTo(int tier, bool isHomeItem)
        {
            return IsHomeItem == isHomeItem && Tier == tier;
        }
    }

    public static class GameBoostTypeExtension
    {
        /// <summary>
        /// Example: tier 2 with isHomeItem false yields VIPPrivateJet, FirstClassFlight and
        /// VegasTrip. A tier outside 1 to 4 yields an empty list.
        /// </summary>
        public static List<GameBoostType> GetBoostItemsOfTier(int tier, bool isHomeItem)
        {
            return EnumUtils.GetValues<GameBoostType>().Where(b =>
                EnumUtils.GetAttribute<GameBoostAttribute>(b).IsEqualTo(tier, isHomeItem)).ToList();
        }

        public static string GetBoostName(this GameBoostType type)
        {
            return AppConfig.Texts.GameBoostNames[type];
        }
    }
}
