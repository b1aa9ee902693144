using System.Collections.Generic;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Configs
{
    /// <summary>
    /// Offer tuning values; the file name in the URL differs from the class name.
    /// </summary>
    public sealed class OffersConfig : UnityConfig<OffersConfig, JSonSerializationPolicy>
    {
        public const string FILE_URL = "https://configs.example/s/placeholder/SponsorsConfig.json?dl=1";
        public int OffersCount = 6;
        /// <summary>
        /// One rate per payment level, for example 0.1 gives 10 percent.
        /// </summary>
        public List<float> Payment = new List<float>() {0.1f, 0.12f, 0.15f}; // divide by tournament worth fans amount
        
        public long MoneyThreshold = 1000;

        public int InsiderOfferGames = 9;   // Insider's free game(give 14 hours difference)
        public float InsiderOfferWinChance = 0.5f;
        public float InsiderOfferIncome = 0.1f;

        public float BribeOfferIncome = 0.1f;     // Referee bribe(affects FansAmount)
        public int BribeOfferGame = 3;  
        public float BribeOfferFansAmountModifier = 0.2f;

        public int StadiumCleaningOfferGame = 16;   // Free cleaning the stadium
        
        public int ActivateTrainingOfferGames = 4;    // Ready for training
        public int TrainingOfferGames = 9;  // Free training
        /// <summary>
        /// A cost ratio, so 0.01 means 1 percent of the base amount.
        /// </summary>
        public float TrainingOfferCost = 0.01f;  // Gold price kof for training
        
        public int SellGameOfferGames = 7;  // Sell the game(give winning/lose price)
        public float SellGameOfferWinChance = 0.5f;
        public float SellGameOfferIncome = 0.1f;
        public float SellGameOfferFine = 0.05f;

        // upgrade stadium
        public int CleaningStadiumFansAmount = 5;
        public int CleaningStadiumPrice = 12;
        /// <summary>
        /// Percent scale, like the press conference's winning chance below.
        /// </summary>
        public float CleaningStadiumWinningChancePercent = 5;

        /// <summary>
        /// These are whole-number percents, while the Income fields above are fractions such as
        /// 0.1.
        /// </summary>
        public int UpgradedInternetBalancePercent = 5;
        public int UpgradedInternetFansPercent = 1;

        /// <summary>
        /// Percent scale, so 1 means 1 percent of the rate.
        /// </summary>
        public float HorseSelectionBetCostPercent = 1;   // rate * percent
        public int HorseRacingRound = 20; 
        public int HorseRacingRoundStart = 6; 
        

        public float PressConferenceFansPercent = 1;
        /// <summary>
        /// Percent scale, so 5 means five percentage points, not 0.05.
        /// </summary>
        public float PressConferenceWinningChancePercent = 5;

        public float TeamQuestionMoneyPayment = 0.005f;
    }
}
