using FootbalTycoon.Enums;

namespace FootbalTycoon.Domain
{
	/// <summary>
	/// Timed event in a match; it does not derive from Observable.
	/// </summary>
	public sealed class MatchEvent
	{
		public MatchEventType Type;
		public Team Team;
		public string PlayerName;
		public int Minutes;
		public int Seconds;

		/// <summary>
		/// Teams are matched by Id, so a loaded copy of a team still owns its events.
		/// </summary>
		public bool IsTeamEvent(Team team)
		{
			return Team != null && team != null && Team.Id == team.Id;
		}
	}
}
