/*
 * Holds the league entry and the user-team flag for one standings row. When data is loaded into
 * it, data[0] must itself be a LadderCellModel, and its two fields are copied across.
 */
using FootbalTycoon.Domain;
using FootbalTycoon.UI.Components.Table;

namespace FootbalTycoon.UI.Game.Components.Windows.LeagueWindow.LadderTab
{
	/// <summary>
	/// Cell data for one row of the standings.
	/// </summary>
	public sealed class LadderCellModel : TableCellModel
	{
		public LeagueTeam LeagueTeam;
		public bool IsUserTeam;

		public LadderCellModel()
		{
		}

		public LadderCellModel(LeagueTeam leagueTeam, bool isUserTeam)
		{
			LeagueTeam = leagueTeam;
			IsUserTeam = isUserTeam;
		}

		protected override void OnModelDataWasLoaded(params object[] data)
		{
			var model = (LadderCellModel) data[0];
			LeagueTeam = model.LeagueTeam;
			IsUserTeam = model.IsUserTeam;
		}
	}
}
