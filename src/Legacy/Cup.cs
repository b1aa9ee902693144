using System;
using System.Collections.Generic;
using System.Linq;

namespace FootbalTycoon.Domain
{
	/// <summary>
	/// Cup championship that keeps a reference to the league it came from.
	/// Every round is made up front; the teams of a later round stay unset until the round before
	/// is played.
	/// </summary>
	public sealed class Cup : Championship
	{
		public League OriginLeague;

		/// <summary>
		/// A knockout of the origin league's best finishers, as many as the largest power of two
		/// its ladder holds, drawn at random.
		/// </summary>
		public static Cup CreateCup(DateTime currentDate, League originLeague)
		{
			var size = 2;
			while (size * 2 <= originLeague.Ladder.Count)
			{
				size *= 2;
			}
			var teams = originLeague.Ladder.Take(size).Select(leagueTeam => leagueTeam.Team)
				.OrderBy(t => MathUtil.random(0f, 1f)).ToList();

			var rounds = new List<Round>();
			for (var matchesCount = size / 2; matchesCount >= 1; matchesCount /= 2)
			{
				rounds.Add(new Round { Matches = Enumerable.Range(0, matchesCount).Select(i => new Match()).ToList() });
			}
			for (var i = 0; i < size / 2; i++)
			{
				rounds[0].Matches[i].HomeTeam = teams[2 * i];
				rounds[0].Matches[i].AwayTeam = teams[2 * i + 1];
			}

			return new Cup
			{
				OriginLeague = originLeague,
				Rounds = rounds,
				LeagueStartDate = currentDate,
				NextRoundTime = currentDate.Add(AppConfig.Leagues.TimeBetweenRounds)
			};
		}

		/// <summary>
		/// 1 for the winner; a team knocked out in a round of n matches shares place n + 1, so the
		/// final's loser is 2nd and the semi-finals' losers 3rd.
		/// </summary>
		public int GetTeamPlace(Team team)
		{
			for (var i = Rounds.Count - 1; i >= 0; i--)
			{
				var match = Rounds[i].GetMatchByTeam(team);
				if (match != null && match.MatchResult != null)
				{
					return Rounds[i].Matches.Count + (match.MatchResult.IsWinner(team) ? 0 : 1);
				}
			}
			return Rounds[0].Matches.Count * 2;
		}

		/// <summary>
		/// The winners of the last round played go on to the next one. Once the user's team is out,
		/// the remaining rounds are played at once and the cup is over.
		/// </summary>
		protected override void UpdateStandings()
		{
			foreach (var match in Rounds.Skip(CurrentRound).SelectMany(round => round.Matches))
			{
				match.HomeTeam = null;
				match.AwayTeam = null;
				match.MatchResult = null;
			}

			for (var i = CurrentRound; i < Rounds.Count; i++)
			{
				var previousMatches = Rounds[i - 1].Matches;
				for (var m = 0; m < Rounds[i].Matches.Count; m++)
				{
					Rounds[i].Matches[m].HomeTeam = previousMatches[2 * m].MatchResult.GetWinner();
					Rounds[i].Matches[m].AwayTeam = previousMatches[2 * m + 1].MatchResult.GetWinner();
				}
				if (Rounds[i].Matches.Any(m => m.HomeTeam.Id == UserTeamId || m.AwayTeam.Id == UserTeamId))
				{
					break;
				}
				foreach (var match in Rounds[i].Matches)
				{
					match.Play();
				}
			}
			IsFinished = Rounds[Rounds.Count - 1].Matches[0].MatchResult != null;
		}
	}
}
