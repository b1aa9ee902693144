using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Configs
{
    public sealed class UnexpectedExpensesConfig : UnityConfig<UnexpectedExpensesConfig, JSonSerializationPolicy>
    {
        /// <summary>
        /// How many random rounds of a season bring an expense, both ends included.
        /// </summary>
        public int MinExpensePerSeason = 1;
        public int MaxExpensePerSeason = 3;
        /// <summary>
        /// An accident happens every this many league rounds.
        /// </summary>
        public int UnexpectedAccidentGames = 12;
        /// <summary>
        /// Range of the percent of the club's money an expense costs.
        /// </summary>
        public int MinExpensePercent = 5;
        public int MaxExpensePercent = 15;
    }
}
