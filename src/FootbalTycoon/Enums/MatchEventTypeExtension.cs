/*
 * Returns an event's display text, mapping PenaltyForMe to Penalty and GoalInMiniGame to Goal.
 */
namespace FootbalTycoon.Enums
{
    public static class MatchEventTypeExtension
    {
        public static string GetEventText(this MatchEventType type)
        {
            if (type == MatchEventType.PenaltyForMe)
            {
                type = MatchEventType.Penalty;
            }
            if (type == MatchEventType.GoalInMiniGame)
            {
                type = MatchEventType.Goal;
            }
            return AppConfig.Texts.MatchEventTexts[type];
        }
    }
}
