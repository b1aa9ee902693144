/*
 * Stores league points per match result in an attribute and reads them with GetPoints.
 */
using System;

namespace FootbalTycoon.Enums
{
    public sealed class LeaguePointsAmountAttribute : Attribute
    {
        public int PointsAmount;

        /// <summary>
        /// Leaves PointsAmount at 0 when the attribute is used without an argument.
        /// </summary>
        public LeaguePointsAmountAttribute()
        {
        }

        public LeaguePointsAmountAttribute(int pointsAmount)
        {
            PointsAmount = pointsAmount;
        }
    }

    public static class MatchResultExtensions
    {
        public static int GetPoints(this MatchResultType matchResultType)
        {
            // With MatchResultType this gives Win 3, Draw 1 and Loss 0.
            return EnumUtils.GetAttribute<LeaguePointsAmountAttribute>(matchResultType).PointsAmount;
        }

        public static string GetShortName(this MatchResultType matchResultType)
        {
            return AppConfig.Texts.MatchResultShortName[matchResultType];
        }
    }
}
