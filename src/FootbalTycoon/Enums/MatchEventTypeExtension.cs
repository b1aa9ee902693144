namespace FootbalTycoon.Enums
{
    public static class MatchEventTypeExtension
    {
        /// <summary>
        /// Mini-game goals and penalties for the player share the text of plain goals and
        /// penalties.
        /// </summary>
        public static string GetEventText(this MatchEventType role)
        {
            if (role == MatchEventType.PenaltyForMe)
            {
                role = MatchEventType.Penalty;
            }
            if (role == MatchEventType.GoalInMiniGame)
            {
                role = MatchEventType.Goal;
            }
            return AppConfig.Texts.MatchEventTexts[role];
        }
    }
}
