/*
 * Event kinds in the Flurry namespace, forty-four members valued 0 for StartGanme to 43 for
 * IndividualTrainingGK, set only by declaration order.
 */
namespace FootbalTycoon.Components.Flurry
{
    public enum FlurryEventType
    {
        StartGanme,
        PurchaseMoney,
        /// <summary>
        /// Eight Open and Close pairs run from 2 to 17, each Open even and its Close one higher;
        /// inserting a member anywhere above shifts both.
        /// </summary>
        FundsOpen,
        FundsClose,
        TrainingOpen,
        TrainingClose,
        SponsorsOpen,
        SponsorsClose,
        TeamOpen,
        TeamClose,
        StadiumFacilitiesOpen,
        StadiumFacilitiesClose,
        LeagueOpen,
        LeagueClose,
        FansOpen,
        FansClose,
        TransferMarketOpen,
        TransferMarketClose,
        PlayerBidWon,
        PlayerBidLose,
        Bankrupt,
        NewSponsor,
        LeagueStarted,
        LeagueCompleted,
        CoachReplace,
        PlayerReplace,
        ReplayShot,
        StartMatchPressed,
        PurchaseInGame,
        MatchEnd,
        AdServed,
        LoanApply,
        OffersWatch,
        StockBuy,
        StaticCorner,
        StaticPenalty,
        StaticFreeKick,
        StaticShootToScore,
        DynamicShootToScore,
        DynamicOneOnOne,
        IndividualTraining,
        IndividualTrainingShootToScore,
        IndividualTrainingRun,
        IndividualTrainingGK
    }
}
