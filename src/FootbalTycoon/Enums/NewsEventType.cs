/*
 * News triggers, eighteen members valued 0 for BetterPlayerRecruited to 17 for RandomNews; paired
 * wins and losses sit next to each other.
 */
namespace FootbalTycoon.Enums
{
    public enum NewsEventType
    {
        BetterPlayerRecruited,
        WorsePlayerRecruited,
        GameWon,
        GameLost,
        LeaguePromotion,
        LeagueDemotion,
        LeagueUnchanged,
        NewCoach,
        FanReactionToCoachDrops,
        FanReactionDropped,
        FanReactionImproved,
        NoStadidumFacilityUpgrades,
        GameLostZeroGoals,
        GameWonZeroGoalsTaken,
        FundingNotUsed,
        BidWin,
        BidLose,
        RandomNews
    }
}
