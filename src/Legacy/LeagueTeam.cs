using System.Collections.Generic;
using FootbalTycoon.Enums;
using SyroLio.Core;

namespace Legacy
{
	/// <summary>
	/// A team's row in the league standings, with results, points and goal counts.
	/// </summary>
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
	}
}
