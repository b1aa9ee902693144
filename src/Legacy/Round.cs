using System.Collections.Generic;
using System.Linq;
using SyroLio.Core;

namespace FootbalTycoon.Domain
{
	/// <summary>
	/// One round of a championship, holding its list of matches.
	/// </summary>
	public sealed class Round : Observable
	{
		public List<Match> Matches;

		/// <summary>
		/// Null when the team has no match in this round; a cup match not yet drawn has no teams.
		/// </summary>
		public Match GetMatchByTeam(Team team)
		{
			return Matches.FirstOrDefault(m => m.HomeTeam != null && (m.HomeTeam.Id == team.Id || m.AwayTeam.Id == team.Id));
		}
	}
}
