using System.Collections.Generic;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Configs
{
    /// <summary>
    /// Practice settings: the team's fitness coefficient runs from MinFitness to 1.
    /// </summary>
    public sealed class PracticeConfig : UnityConfig<PracticeConfig, JSonSerializationPolicy>
    {
        /// <summary>
        /// Fitness coefficient by the panels' summed values in percent. Keys run from high to low
        /// and the last one lies below any sum, as the first key the sum exceeds is taken.
        /// </summary>
        public Dictionary<float, float> FitnessByPractice = new Dictionary<float, float>()
        {
            {200f, 1f},
            {150f, 0.9f},
            {100f, 0.8f},
            {50f, 0.7f},
            {-1f, 0.6f},
        };

        /// <summary>
        /// Per-match fitness drop and the floor it stops at.
        /// </summary>
        public float FitnessDrop = 0.1f;
        public float MinFitness = 0.5f;

        /// <summary>
        /// Seconds each practice panel runs, and the range of one full slider sweep.
        /// </summary>
        public float FitnessDuration = 5f;
        public float FitnessMoveMinTime = 1f;
        public float FitnessMoveMaxTime = 2f;

        /// <summary>
        /// Practice rounds before the first training mini-game and between later ones.
        /// </summary>
        public int TrainingStartTime = 3;
        public int TrainingRepeatTime = 3;
        /// <summary>
        /// Fitness bonus in whole percent that a training mini-game offers.
        /// </summary>
        public MinMaxInfo TrainingBoost = new MinMaxInfo(5, 15);
        /// <summary>
        /// Seconds before a mini-game step ends at which taps start to count.
        /// </summary>
        public MinMaxInfo TrainingClickTime = new MinMaxInfo(0.3f, 0.5f);
    }
}
