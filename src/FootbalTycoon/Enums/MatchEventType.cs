/*
 * Match event kinds, twenty-five members from Goal at 0 to OneOnOne at 24; the four static-goal
 * variants sit together at 20 to 23.
 */
namespace FootbalTycoon.Enums
{
    public enum MatchEventType
    {
        Goal,
        Substitute,
        Penalty,
        PenaltyForMe,
        FreeKick,
        CornerKick,
        Feint,
        BallPass,
        ShootToScore,
        GameStart,
        GameFinish,
        HalfTime,
        GoalInMiniGame,
        TacticMove,
        Tackle,
        ThrowIn,
        RedCard,
        YellowCard,
        Injury,
        DynamicGoal,
        ShootToScoreStaticGoal,
        PenaltyStaticGoal,
        FreeKickStaticGoal,
        CornerKickStaticGoal,
        OneOnOne
    }
}
