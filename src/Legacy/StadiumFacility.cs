using FootbalTycoon.Enums;
using UnityEngine;

namespace FootbalTycoon.Domain
{
	/// <summary>
	/// Stadium facility that adds a ticket price to the shared facility fields.
	/// Level 0 is not bought yet; buying it is the upgrade to level 1.
	/// </summary>
	public sealed class StadiumFacility : Facility
	{
		public float TicketPrice;

		public bool IsPurchased => Level > 0;

		public float MaxPrice => GetMaxPrice(Level);

		public float FanReaction => GetFanReaction(Level);

		public StadiumFacility()
		{
		}

		public StadiumFacility(FacilityType type, int level)
		{
			Type = type;
			Level = level;
			TicketPrice = MaxPrice / 2f;
		}

		public StadiumFacility(StadiumFacility other)
		{
			Type = other.Type;
			Level = other.Level;
			TicketPrice = other.TicketPrice;
		}

		public bool CanBeUpgraded()
		{
			return Level < AppConfig.StadiumFacilities.MaxLevel;
		}

		/// <summary>
		/// Price of the next level; at level 0 it is the purchase price.
		/// </summary>
		public long GetUpgradeCost()
		{
			return AppConfig.StadiumFacilities.UpgradeCostByLevel[Level];
		}

		/// <summary>
		/// A purchase starts at half the new maximum, where fans neither like nor mind the price.
		/// </summary>
		public void Upgrade()
		{
			if (!IsPurchased)
			{
				TicketPrice = GetMaxPrice(Level + 1) / 2f;
			}
			Level++;
		}

		public void SetTicketPrice(float price)
		{
			TicketPrice = price;
		}

		public string GetFacilityName()
		{
			return Type.GetFacilityName();
		}

		public int GetUserFriendlyFanReaction()
		{
			return GetUserFriendlyFanReaction(Level);
		}

		public int GetUserFriendlyFanReaction(int level)
		{
			return Mathf.RoundToInt(GetFanReaction(level) * 100f);
		}

		public string GetUserFriendlyMaxPrice()
		{
			return GetUserFriendlyMaxPrice(Level);
		}

		public string GetUserFriendlyMaxPrice(int level)
		{
			return GetMaxPrice(level).ToString("0.##");
		}

		public string GetUserFriendlyTicketPrice()
		{
			return TicketPrice.ToString("0.##");
		}

		private static float GetMaxPrice(int level)
		{
			return AppConfig.StadiumFacilities.MaxTicketPriceByLevel[level];
		}

		/// <summary>
		/// The level's bonus times how cheap the ticket is: from +half the bonus for a free ticket
		/// to -half at the level's maximum price.
		/// </summary>
		private float GetFanReaction(int level)
		{
			var maxPrice = GetMaxPrice(level);
			return maxPrice <= 0f ? 0f : AppConfig.StadiumFacilities.FanReactionByLevel[level] * (0.5f - TicketPrice / maxPrice);
		}
	}
}
