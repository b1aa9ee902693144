using FootbalTycoon.Enums;
using SyroLio.Core;

namespace Legacy
{
	/// <summary>
	/// Trophy record; IsLeague tells a league trophy apart from a cup trophy.
	/// </summary>
	public sealed class Trophy : Observable
	{
		public int Place;
		public int Year;
		public DivisionType Division;
		public bool IsLeague;
	}
}
