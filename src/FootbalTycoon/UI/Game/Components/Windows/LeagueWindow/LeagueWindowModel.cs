using FootbalTycoon.Domain;
using FootbalTycoon.UI.Game.Components.Windows.LeagueWindow.LadderTab;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.Windows.LeagueWindow
{
	/// <summary>
	/// What the league window shows: the league, the user's team and trophies, and the tab it opens
	/// on.
	/// </summary>
	public sealed class LeagueWindowModel : Observable
	{
		public const int kLadderTabIndex = 0;
		public const int kResultsTabIndex = 1;
		public const int kFixturesTabIndex = 2;
		public const int kTrophiesTabIndex = 3;

		public League League;
		public Team Team;
		public UserTrophies Trophies;
		public LadderTabModel LadderTabModel;
		public int TabIndex;

		/// <summary>
		/// tabIndex: 0 standings, 1 results, 2 fixtures, 3 trophies.
		/// </summary>
		public static LeagueWindowModel CreateLeagueWindowModel(League league, Team team, UserTrophies trophies,
			int tabIndex = kLadderTabIndex)
		{
			return new LeagueWindowModel
			{
				League = league,
				Team = team,
				Trophies = trophies,
				LadderTabModel = new LadderTabModel(league, team),
				TabIndex = tabIndex
			};
		}
	}
}
