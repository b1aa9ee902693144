using System;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Configs
{
    public sealed class FansConfig : UnityConfig<FansConfig, JSonSerializationPolicy>
    {
        /// <summary>
        /// The fans of a new club.
        /// </summary>
        public int StartingAmount = 1000;
        /// <summary>
        /// Each update the fans change by Amount × FansGrowthRate × the sum of their reactions.
        /// </summary>
        public TimeSpan FansAmountUpdateFrequency = new TimeSpan(1, 0, 0, 0);
        public float FansGrowthRate = 0.02f;
        /// <summary>
        /// Reactions lie between -MaxReaction and MaxReaction; a win or loss moves the team
        /// performance reaction by one step.
        /// </summary>
        public float MaxReaction = 0.5f;
        public float WinReactionStep = 0.05f;
        public float NewCoachReaction = -0.2f;
        /// <summary>
        /// Each update the coach and player reactions move this much back toward 0.
        /// </summary>
        public TimeSpan ReactionUpdateFrequency = new TimeSpan(1, 0, 0, 0);
        public float ReactionRecoveryStep = 0.02f;
    }
}
