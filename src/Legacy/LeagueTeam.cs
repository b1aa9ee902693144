/*
 * One team's row in a league ladder. AddMatchResult folds one match into the counters and appends
 * its outcome. The league's standings rebuild every row from the played rounds in order. As a
 * result, LastMatchResults is oldest first.
 */
using System.Collections.Generic;
using FootbalTycoon.Enums;
using SyroLio.Core;

namespace FootbalTycoon.Domain
{
	public sealed class LeagueTeam : Observable
	{
		public Team Team;
		public int Rank;
		public int Wins;
		public int Draws;
		public int Losses;
		public int GamesPlayed;
		public int Points;
		public int GoalsScored;
		public int GoalsReceived;
		public List<MatchResultType> LastMatchResults = new List<MatchResultType>();

		/// <summary>
		/// Length of the current streak of this result, counted back from the last match.
		/// </summary>
		public int GetConsecutiveResult(MatchResultType resultType)
		{
			var count = 0;
			// For LastMatchResults [Win, Loss, Win, Win], asking for Win gives 2, and asking for
			// Loss gives 0.
			for (var i = LastMatchResults.Count - 1; i >= 0 && LastMatchResults[i] == resultType; i--)
			{
				count++;
			}
			return count;
		}

		/// <summary>
		/// Each call adds one game, so a match must be added once per side and never twice. Points
		/// come from the outcome's GetPoints.
		/// </summary>
		internal void AddMatchResult(MatchResult matchResult)
		{
			var resultType = matchResult.GetMatchResultType(Team);
			GamesPlayed++;
			Wins += resultType == MatchResultType.Win ? 1 : 0;
			Draws += resultType == MatchResultType.Draw ? 1 : 0;
			Losses += resultType == MatchResultType.Loss ? 1 : 0;
			Points += resultType.GetPoints();
			GoalsScored += matchResult.GetTeamScore(Team);
			GoalsReceived += matchResult.GetOpponentTeamScore(Team);
			LastMatchResults.Add(resultType);
		}
	}
}
