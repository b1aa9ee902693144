/*
 * Fills one fixture or result row from a MatchCellModel. A played match shows the home and then
 * the away score through the league goals format, and the row is highlighted when either side has
 * the user team's Id.
 */
using FootbalTycoon.Domain;
using FootbalTycoon.UI.Components.Table;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.LeagueWindow.MatchesTab
{
	/// <summary>
	/// One match row: the two clubs and the score, or "VS" before it is played. A side not yet
	/// known shows the placeholder name.
	/// </summary>
	public sealed class MatchCellController : TableCellController<MatchCellModel>
	{
		[SerializeField] private TextMeshProUGUI _homeTeamName;
		[SerializeField] private TextMeshProUGUI _awayTeamName;
		[SerializeField] private TextMeshProUGUI _score;
		[SerializeField] private GameObject _userTeamHighlight;

		protected override void OnCellModelChanged(MatchCellModel cellModel)
		{
			var match = cellModel.Match;
			_homeTeamName.text = GetTeamName(match.HomeTeam);
			_awayTeamName.text = GetTeamName(match.AwayTeam);
			// A null MatchResult means the match is not played yet, so the versus caption is
			// shown. Otherwise, for example, a 2–1 home win is written with 2 first.
			_score.text = match.MatchResult != null
				? string.Format(AppConfig.Texts.LeagueScreen.GoalsFormat, match.MatchResult.GetTeamScore(match.HomeTeam),
					match.MatchResult.GetTeamScore(match.AwayTeam))
				: AppConfig.Texts.LeagueScreen.VersusCaption;
			_userTeamHighlight.SetActive(IsUserTeam(match.HomeTeam, cellModel.UserTeam) ||
			                             IsUserTeam(match.AwayTeam, cellModel.UserTeam));
		}

		protected override void OnApplyEmptyCellModel()
		{
			_homeTeamName.text = string.Empty;
			_awayTeamName.text = string.Empty;
			_score.text = string.Empty;
			_userTeamHighlight.SetActive(false);
		}

		private static string GetTeamName(Team team)
		{
			// A null team is a side not yet decided, so the placeholder from the cup texts is
			// shown.
			return team != null
				? string.Format(AppConfig.Texts.LeagueScreen.TeamNameFormat, team.Name)
				: AppConfig.Texts.CupScreen.PlaceholderTeamName;
		}

		private static bool IsUserTeam(Team team, Team userTeam)
		{
			// A null side never matches. Teams are compared by Id rather than by reference, and
			// userTeam must be set because its Id is always read.
			return team != null && team.Id == userTeam.Id;
		}
	}
}
