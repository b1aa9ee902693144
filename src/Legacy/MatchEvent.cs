using FootbalTycoon.Enums;

namespace Legacy
{
	/// <summary>
	/// Timed event in a match; it does not derive from Observable.
	/// </summary>
	public sealed class MatchEvent
	{
		public MatchEventType Type;
		public Team Team;
		public Player Player;
		public int Minutes;
		public int Seconds;
	}
}
