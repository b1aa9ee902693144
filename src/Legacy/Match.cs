using System.Collections.Generic;
using SyroLio.Core;

namespace Legacy
{
	/// <summary>
	/// Match between two teams, with a pregame bonus value for each side.
	/// </summary>
	public sealed class Match : Observable
	{
		public Team HomeTeam;
		public Team AwayTeam;
		public MatchResult MatchResult;
		public float HomeTeamPregameBonus;
		public float AwayTeamPregameBonus;
		
		/// <summary>
		/// Builds a new list on every read, always ordered as home team then away team.
		/// </summary>
		public List<Team> Participants 
		{
			get
			{
				List<Team> teams = new List<Team>();
				teams.Add(HomeTeam);
				teams.Add(AwayTeam);
				return teams;
			}
		}
	}
}
