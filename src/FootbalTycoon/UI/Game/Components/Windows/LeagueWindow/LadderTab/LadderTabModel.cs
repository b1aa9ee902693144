using System.Linq;
using FootbalTycoon.Domain;
using FootbalTycoon.UI.Components.Table;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.Windows.LeagueWindow.LadderTab
{
	/// <summary>
	/// The standings of a league, seen by the user's team.
	/// </summary>
	public class LadderTabModel : Observable
	{
		public LadderTabModel(League league, Team team)
		{
			League = league;
			Team = team;
		}

		public League League { get; private set; }

		public Team Team { get; private set; }

		/// <summary>
		/// A table model with a LadderCompositeCell row per team, in ladder order.
		/// </summary>
		public TableModel CreateLadderTableModel()
		{
			var models = League.Ladder
				.Select(leagueTeam => new LadderCellModel(leagueTeam, leagueTeam.Team.Id == Team.Id))
				.Cast<TableCellModel>().ToList();
			return new TableModel(
				new VirtualLocalDataProvider(models.Count, models.Count, models.Count, 1, typeof(LadderCellModel), models),
				1, typeof(LadderCompositeCell));
		}
	}
}
