using System.Linq;
using FootbalTycoon.Enums;
using SyroLio.Core;

namespace FootbalTycoon.Domain
{
	/// <summary>
	/// Result of a match, holding its events and the teams involved.
	/// The score is the count of goal events on each side, so events inserted later change it.
	/// </summary>
	public sealed class MatchResult : Observable
	{
		public MatchEvent[] Events;
		public Team[] Teams;

		public int GetTeamScore(Team team)
		{
			return Events.Count(e => IsGoal(e) && e.IsTeamEvent(team));
		}

		public int GetOpponentTeamScore(Team team)
		{
			return Events.Count(e => IsGoal(e) && e.Team != null && !e.IsTeamEvent(team));
		}

		public MatchResultType GetMatchResultType(Team team)
		{
			var difference = GetTeamScore(team) - GetOpponentTeamScore(team);
			return difference > 0 ? MatchResultType.Win : difference < 0 ? MatchResultType.Loss : MatchResultType.Draw;
		}

		/// <summary>
		/// Null on a draw.
		/// </summary>
		public Team GetWinner()
		{
			return Teams.FirstOrDefault(IsWinner);
		}

		public bool IsWinner(Team team)
		{
			return GetMatchResultType(team) == MatchResultType.Win;
		}

		private static bool IsGoal(MatchEvent matchEvent)
		{
			return matchEvent.Type == MatchEventType.Goal || matchEvent.Type == MatchEventType.GoalInMiniGame;
		}
	}
}
