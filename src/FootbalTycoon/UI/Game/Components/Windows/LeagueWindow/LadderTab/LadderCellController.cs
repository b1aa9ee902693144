/*
 * Fills one standings row from a LadderCellModel. It shows the rank, club name, games played,
 * goals for and against, points, and a form string built from recent results. The highlight is on
 * only for the user's team, and an empty model clears every label and hides the highlight.
 */
using System.Linq;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components.Table;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.LeagueWindow.LadderTab
{
	/// <summary>
	/// One team's row of the standings; the user's team is highlighted.
	/// </summary>
	public sealed class LadderCellController : TableCellController<LadderCellModel>
	{
		private const int kFormMatches = 5;

		[SerializeField] private TextMeshProUGUI _position;
		[SerializeField] private TextMeshProUGUI _clubName;
		[SerializeField] private TextMeshProUGUI _gamesPlayed;
		[SerializeField] private TextMeshProUGUI _goals;
		[SerializeField] private TextMeshProUGUI _points;
		[SerializeField] private TextMeshProUGUI _form;
		[SerializeField] private GameObject _userTeamHighlight;

		protected override void OnCellModelChanged(LadderCellModel cellModel)
		{
			var leagueTeam = cellModel.LeagueTeam;
			_position.text = leagueTeam.Rank.ToString();
			_clubName.text = string.Format(AppConfig.Texts.LeagueScreen.TeamNameFormat, leagueTeam.Team.Name);
			_gamesPlayed.text = leagueTeam.GamesPlayed.ToString();
			_goals.text = string.Format(AppConfig.Texts.LeagueScreen.GoalsFormat, leagueTeam.GoalsScored,
				leagueTeam.GoalsReceived);
			_points.text = leagueTeam.Points.ToString();
			// Form keeps the five most recent results in stored order, one short name each. With 8
			// results, Skip(3) drops the oldest three; with 3 results, the negative skip count
			// keeps all of them.
			_form.text = string.Concat(leagueTeam.LastMatchResults
				.Skip(leagueTeam.LastMatchResults.Count - kFormMatches)
				.Select(result => result.GetShortName()));
			_userTeamHighlight.SetActive(cellModel.IsUserTeam);
		}

		protected override void OnApplyEmptyCellModel()
		{
			_position.text = string.Empty;
			_clubName.text = string.Empty;
			_gamesPlayed.text = string.Empty;
			_goals.text = string.Empty;
			_points.text = string.Empty;
			_form.text = string.Empty;
			_userTeamHighlight.SetActive(false);
		}
	}
}
