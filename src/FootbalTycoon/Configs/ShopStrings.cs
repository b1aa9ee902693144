namespace FootbalTycoon.Configs
{
	/// <summary>
	/// Holds the default English texts for the shop; PurchaseButtonFormat takes two arguments, the
	/// first after a literal dollar sign and the second in parentheses.
	/// </summary>
	public sealed class ShopStrings
	{
		public string Caption = "Shop";
		public string PurchaseButtonFormat = "Get ${0} ({1})";
		public string PurchaseUnavailable = "Unavailable";
		public string ButtonCaption = "Back";
		public string NoConnectionWindowText = "Internet connection is required to make a purchase";
		public string NoConnectionWindowButton = "OK";
	}
}
