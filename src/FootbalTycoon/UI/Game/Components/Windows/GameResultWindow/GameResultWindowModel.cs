using System.Linq;
using FootbalTycoon.Domain;
using FootbalTycoon.UI.Components.Table;
using FootbalTycoon.UI.Game.Components.Windows.GameResultWindow.MatchEventsTable;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.Windows.GameResultWindow
{
    /// <summary>
    /// A played match to reveal: one row per event, none shown yet, and a running score from 0:0.
    /// Round is the round index a card or injury given in this match is counted from. The pitch is
    /// drawn at random; it snows in the winter months.
    /// </summary>
    public sealed class GameResultWindowModel : Observable
    {
        public Match Match;
        public Team Team;
        public UserProfile UserProfile;
        public GameSettings Settings;
        public int Round;
        public int HomeTeamScore;
        public int AwayTeamScore;
        public int FieldTypeId;
        public bool Snow;
        public bool AdWasClosedEventTriggered;
        public MatchEventsDataProvider MatchEventsDataProvider;

        public static GameResultWindowModel CreateGameResultWindowModel(Match match, UserProfile userProfile, Team team,
            GameSettings settings, int round)
        {
            var month = userProfile.CurrentGameTime.Month;

            return new GameResultWindowModel
            {
                Match = match,
                Team = team,
                UserProfile = userProfile,
                Settings = settings,
                Round = round,
                FieldTypeId = MathUtil.random(0, AppConfig.Match.FieldTypesCount - 1),
                Snow = month == 12 || month <= 2,
                MatchEventsDataProvider = new MatchEventsDataProvider(10, 20, 1,
                    typeof(MatchEventCellModel),
                    match.MatchResult.Events
                        .Select(e => (TableCellModel) new MatchEventCellModel(e, e.IsTeamEvent(team)))
                        .ToList())
            };
        }
    }
}
