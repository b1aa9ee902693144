using System;
using System.Collections.Generic;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Configs
{
    /// <summary>
    /// Player generation and development. Min/max pairs are drawn with both ends included.
    /// </summary>
    public sealed class PlayersConfig : UnityConfig<PlayersConfig, JSonSerializationPolicy>
    {
        public int MinimalStartingAge = 18;
        public int MaximalStartingAge = 30;
        public int MinimalRetireAge = 33;
        public int MaximalRetireAge = 38;
        public int MinHeight = 170;
        public int MaxHeight = 195;
        public int MinWeight = 65;
        public int MaxWeight = 90;

        /// <summary>
        /// Season wage as a fraction of the player's price: 0.15 is 15 percent.
        /// </summary>
        public float MinWagePercent = 0.1f;
        public float MaxWagePercent = 0.2f;
        /// <summary>
        /// Price is fitness squared divided by this, in whole numbers: fitness 100 costs 1000.
        /// </summary>
        public int PlayerPriceModifier = 10;
        /// <summary>
        /// Chance from 0 to 1 that a new player has a special ability.
        /// </summary>
        public float SpecialAbilityCoef = 0.2f;
        /// <summary>
        /// An injured player counts with this share of his fitness.
        /// </summary>
        public float InjuryFitnessModifier = 0.5f;

        /// <summary>
        /// Morale moves by the growth rate per match, up on a win and down otherwise.
        /// </summary>
        public float MoraleGrowthRate = 0.1f;
        public float MinimalMorale = 0f;
        public float MaximalMorale = 1f;
        /// <summary>
        /// The coach bonus starts at the minimum when a coach is hired and grows each
        /// TimeForCoachModifierUpdate.
        /// </summary>
        public float MinimalCoachModifier = 0f;
        public float MaximalCoachModifier = 1f;
        public float CoachModifierGrowthRate = 0.1f;

        /// <summary>
        /// Below and from the cutoff age, the age modifier is the age's distance to the nearest
        /// multiple of the matching coefficient.
        /// </summary>
        public int AgeModifierCutoff = 30;
        public float AgeModifierAboveCutoffCoeff = 5f;
        public float AgeModifierBelowCutoffCoef = 10f;

        /// <summary>
        /// Both spans must be positive: the updates catch up one span at a time.
        /// </summary>
        public TimeSpan TimeForFitnessUpdate = new TimeSpan(7, 0, 0, 0);
        public TimeSpan TimeForCoachModifierUpdate = new TimeSpan(7, 0, 0, 0);
        public int MaxFitnessUpdatesSaved = 12;

        /// <summary>
        /// Fitness range by star rating: index 0 is the lower bound, 1 the upper one.
        /// </summary>
        public Dictionary<int, int[]> StarsToFitnessMap = new Dictionary<int, int[]>()
        {
            {0, new[] {20, 40}},
            {1, new[] {40, 60}},
            {2, new[] {60, 80}},
            {3, new[] {80, 100}},
            {4, new[] {100, 120}},
            {5, new[] {120, 140}},
        };
    }
}
