/*
 * Holds the default English captions and column labels for the league screen's results, standings,
 * stats and fixtures views; the four caption formats each take one argument.
 */
namespace FootbalTycoon.Configs
{
	public sealed class LeagueScreenStrings
	{
		public string LeagueResultCaptionFormat = "Division {0} Results";
		public string LadderCaptionFormat = "Division {0} Standings";
		public string StatsCaptionFormat = "Division {0} Stats";
		public string FixturesCaptionFormat = "Division {0} Fixtures";
		public string Position = "Pos";
		public string ClubName = "Club Name";
		public string GamesPlayed = "GP";
		public string Goals = "Goals";
		public string Points = "Points";
		/// <summary>
		/// Takes two arguments; with 3 and 1 it yields "3 - 1".
		/// </summary>
		public string GoalsFormat = "{0} - {1}";
		public string TeamNameFormat = "FC {0}";
		public string VersusCaption = "VS";
		public string RecentMatchesCaption = "Form";

		public string TotalWinsCaption = "W";
		public string TotalDrawsCaption = "D";
		public string TotalLossesCaption = "L";
	}
}
