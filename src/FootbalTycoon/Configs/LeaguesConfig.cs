using System;
using System.Collections.Generic;
using FootbalTycoon.Enums;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Configs
{
    public sealed class LeaguesConfig : UnityConfig<LeaguesConfig, JSonSerializationPolicy>
    {
        /// <summary>
        /// Teams in a league; even, as every round pairs them all.
        /// </summary>
        public int TeamsCount = 10;
        /// <summary>
        /// The top places move up a division, the bottom places down.
        /// </summary>
        public int PromotionPlaces = 2;
        public int DemotionPlaces = 2;
        public TimeSpan TimeBetweenRounds = new TimeSpan(7, 0, 0, 0);

        /// <summary>
        /// Player fitness range of the other teams by division: index 0 is the lower bound, 1 the
        /// upper one.
        /// </summary>
        public Dictionary<DivisionType, int[]> FitnessByDivision = new Dictionary<DivisionType, int[]>()
        {
            {DivisionType.D2, new[] {30, 50}},
            {DivisionType.D, new[] {38, 58}},
            {DivisionType.C2, new[] {46, 66}},
            {DivisionType.C, new[] {54, 74}},
            {DivisionType.B2, new[] {62, 82}},
            {DivisionType.B, new[] {70, 90}},
            {DivisionType.A2, new[] {78, 98}},
            {DivisionType.A, new[] {86, 106}},
            {DivisionType.National, new[] {94, 114}},
            {DivisionType.Premier, new[] {102, 122}},
        };
    }
}
