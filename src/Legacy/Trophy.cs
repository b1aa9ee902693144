/*
 * A finishing place and year, marked as a league trophy with its division or not.
 */
using FootbalTycoon.Enums;
using SyroLio.Core;

namespace FootbalTycoon.Domain
{
	public sealed class Trophy : Observable
	{
		public int Place;
		public int Year;
		public DivisionType Division;
		public bool IsLeague;

		public static Trophy CreateTrophy(DivisionType division, int place, int year)
		{
			return new Trophy { Division = division, Place = place, Year = year, IsLeague = true };
		}

		/// <summary>
		/// Leaves Division at its default and IsLeague false.
		/// </summary>
		public static Trophy CreateTrophy(int place, int year)
		{
			return new Trophy { Place = place, Year = year };
		}
	}
}
