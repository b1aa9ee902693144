/*
 * Holds the default English texts for the trophies screen, with place labels looked up by number.
 */
using System.Collections.Generic;

namespace FootbalTycoon.Configs
{
	public sealed class TrophyScreenStrings
	{
		/// <summary>
		/// Formatting the entry for key 2 with the argument 2 gives "2nd Place"; any key other than
		/// 0 to 3 throws KeyNotFoundException when read through the indexer.
		/// </summary>
		public Dictionary<int, string> WinnerTextByPlace = new Dictionary<int, string>
		{
			{ 0, "{0}th place" },
			{ 1, "{0}st Place" },
			{ 2, "{0}nd Place" },
			{ 3, "{0}rd Place" }
		};
		
		public string ButtonText = "OK";
		public string Caption = "Trophies";
		public string LeagueFormat = "Division {0}\n{1}";
		public string CupFormat = "Champions League \n{0}";
	}
}
