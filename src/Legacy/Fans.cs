using System;
using System.Collections.Generic;
using System.Linq;
using SyroLio.Core;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Domain
{
	/// <summary>
	/// Fan state; the three reaction values are stored separately as floats.
	/// </summary>
	public sealed class Fans : UnityConfig<Fans, JSonSerializationPolicy>
	{
		public int Amount;
		/// <summary>
		/// The app model's own facilities, so edits made through either are the same.
		/// </summary>
		public StadiumFacilities StadiumFacilities => UpdatedAppModel.Instance.StadiumFacilities;
		public float WinReaction;
		public float CoachReaction;
		public float PlayerReaction;
		public DateTime NextPlayerReactionUpdate;
		public DateTime NextFansAmountUpdate;

		/// <summary>
		/// Mean reaction of the bought facilities, from -0.5 (overpriced) to 0.5; 0 with none bought.
		/// </summary>
		public float StadiumFacilitiesReaction
		{
			get
			{
				var purchased = StadiumFacilities.Facilities.Where(f => f.IsPurchased).ToList();
				return purchased.Count == 0 ? 0f : purchased.Average(f => f.FanReaction);
			}
		}

		/// <summary>
		/// Every fan pays each bought facility's ticket price once per game.
		/// </summary>
		public long GetIncomePerGame()
		{
			return (long) (StadiumFacilities.Facilities.Where(f => f.IsPurchased).Sum(f => f.TicketPrice) * Amount);
		}
	}
}
