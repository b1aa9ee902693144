using FootbalTycoon.Domain;
using FootbalTycoon.UI.Components.Table;

namespace FootbalTycoon.UI.Game.Components.Windows.LeagueWindow.MatchesTab
{
	/// <summary>
	/// Cell data for one match: played (with its score) or still to come.
	/// </summary>
	public sealed class MatchCellModel : TableCellModel
	{
		public Match Match;
		public Team UserTeam;

		public MatchCellModel()
		{
		}

		public MatchCellModel(Match match, Team userTeam)
		{
			Match = match;
			UserTeam = userTeam;
		}

		protected override void OnModelDataWasLoaded(params object[] data)
		{
			var model = (MatchCellModel) data[0];
			Match = model.Match;
			UserTeam = model.UserTeam;
		}
	}
}
