using System;
using System.Collections.Generic;
using SyroLio.Core;

namespace Legacy
{
	/// <summary>
	/// Fan state; the three reaction values are stored separately as floats.
	/// </summary>
	public sealed class Fans : Observable
	{
		public int Amount;
		/// <summary>
		/// Null until assigned, because this list has no initializer.
		/// </summary>
		public List<StadiumFacility> StadiumFacilities;
		public float WinReaction;
		public float CoachReaction;
		public float PlayerReaction;
		public DateTime NextPlayerReactionUpdate;
		public DateTime NextFansAmountUpdate;
	}
}
