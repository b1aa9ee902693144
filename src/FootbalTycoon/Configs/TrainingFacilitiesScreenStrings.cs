/*
 * Default English texts for the club facilities screen; UpgradeCaptionFormat and UpgradeHint each
 * put one argument in {0}, and the other fields are plain captions.
 */
namespace FootbalTycoon.Configs
{
	public sealed class TrainingFacilitiesScreenStrings
	{
		public string Caption = "Club Facilities";

		public string PurchaseFacilityCaption = "BUY";

		public string PracticeBonusDetailedInfoCaption = "Practice Bonus";

		public string PracticeBonusUpgradeWindowCaption = "Practice Bonus:";

		public string BackButtonCaption = "Back";

		public string UpgradeButtonCaption = "Upgrade";

		public string UpgradeCaptionFormat = "Upgrade {0}";

		public string UpgradeHint = "Upgrade the {0}";

		public string PriceCaption = "Price:";
	}
}
