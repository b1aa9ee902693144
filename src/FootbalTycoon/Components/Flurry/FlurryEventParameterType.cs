/*
 * Parameter keys for events in the Flurry namespace, twenty-nine members numbered 0 for AdClicked
 * to 28 for IndividualTrainingScore by declaration order.
 */
namespace FootbalTycoon.Components.Flurry
{
    public enum FlurryEventParameterType
    {
        AdClicked,
        /// <summary>
        /// AdProviderType here is a member name with value 1, separate from the enum of the same
        /// name.
        /// </summary>
        AdProviderType,
        AdScreen,
        PurchasedItemName,
        EnoughMoneyForInGamePurchase,
        ShopWindowCaller,
        ConsecutiveMoneyPurchases,
        MoneyPack,
        Screen,
        MatchResult,
        TimeTillmatch,
        IsNewPlayerBetter,
        AverageTeamRating,
        CoachBonus,
        LeaguePromotionStatus,
        SessionsFromLastChange,
        ConsecutiveChange,
        ResetNumber,
        DaysAfterLastReset,
        DaysAfterLastBankrupt,
        BankruptNumber,
        BankruptRestored,
        FirstRun,
        League,
        Duration,
        Stars,
        NumberOfBids,
        MinigameWin,
        IndividualTrainingScore
    }
}
