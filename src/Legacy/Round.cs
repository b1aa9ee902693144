using System.Collections.Generic;
using SyroLio.Core;

namespace Legacy
{
	/// <summary>
	/// One round of a championship, holding its list of matches.
	/// </summary>
	public sealed class Round : Observable
	{
		public List<Match> Matches;
	}
}
