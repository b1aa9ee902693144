/*
 * Represents a luxury item whose price, popularity, name and image name all come from its
 * LuxuryItemType, plus a flag that records whether it was bought.
 */
using System;
using SyroLio.Core;
using FootbalTycoon.Enums;


namespace FootbalTycoon.Domain
{
	public sealed class LuxuryItem : Observable
	{
		public const string kLuxuryItemImageNameFormat = "LuxuryItem{0}";
		public LuxuryItemType Type;
		public bool IsPurchased;

		public LuxuryItem()
		{
		}
		
		public LuxuryItem(LuxuryItemType type)
		{
			Type = type;
		}
		
		/// <summary>
		/// Copies both the type and the purchase state into the new instance.
		/// </summary>
		public LuxuryItem(LuxuryItem other)
		{
			Type = other.Type;
			IsPurchased = other.IsPurchased;
		}

		/// <summary>
		/// Only ever sets the flag to true; nothing here clears it.
		/// </summary>
		public void Purchase()
		{
			IsPurchased = true;
		}

		public long GetPurchaseCost()
		{
			return Type.GetLuxuryItemPrice();
		}

		public int GetPopularity()
		{
			return Type.GetLuxuryItemPopularity();
		}

		public string GetLuxuryItemImageName()
		{
			// The enum value is formatted by its name, so a type named Yacht gives
			// "LuxuryItemYacht".
			return string.Format( kLuxuryItemImageNameFormat, Type );
		}

		public string GetLuxuryItemName()
		{
			return Type.GetLuxuryItemName();
		}
	}
}
