using SyroLio.Core;

namespace Legacy
{
	/// <summary>
	/// Result of a match, holding its events and the teams involved.
	/// </summary>
	public sealed class MatchResult : Observable
	{
		public MatchEvent[] Events;
		public Team[] Teams;
	}
}
