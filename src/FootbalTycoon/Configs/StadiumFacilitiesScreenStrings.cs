/*
 * Holds the default English texts for the stadium facilities screen, its upgrade controls and an
 * upgrade-request pop-up.
 */
namespace FootbalTycoon.Configs
{
	public sealed class StadiumFacilitiesScreenStrings
	{
		/// <summary>
		/// MainCaption and UpgradeCaptionFormat hold the same text; both take one argument, as
		/// UpgradeHint does.
		/// </summary>
		public string MainCaption = "Upgrade {0}";
		public string PurchaseFacilityCaption = "BUY";
		public string SatisfactionCaption = "Satisfaction";
		/// <summary>
		/// Takes one argument after a literal dollar sign; the \n splits the text over two lines.
		/// </summary>
		public string IncomeFormat = "Generates ${0} per \nfan each game";
		public string TicketPriceCaption = "Ticket Price";
		public string BackButtonCaption = "Back";
		public string UpgradeButtonCaption = "Upgrade";
		public string UpgradeCaptionFormat = "Upgrade {0}";
		public string UpgradeHint = "Upgrade the {0}";
		
		public string MaxTickerPriceCaption = "Max ticket price:";
		public string SatisfactionBonusCaption = "Satisfaction bonus:";
		public string PriceCaption = "Price:";

		public string UpgradeFacilityPopupCaption = "Upgrade Facilities";
		public string UpgradeFacilityPopupText = "Fans want you to buy or upgrade the stadium facilities";
	}
}
