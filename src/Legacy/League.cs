using System.Collections.Generic;
using FootbalTycoon.Enums;
using SyroLio.Core;

namespace Legacy
{
	/// <summary>
	/// League championship, with a division and a standings ladder.
	/// </summary>
	public sealed class League : Championship
	{
		public DivisionType Division;

		public List<LeagueTeam> Ladder;
	}
}
