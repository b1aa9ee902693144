/*
 * Default English fundraiser-screen texts held in public string fields; each Format field has a
 * single {0} slot for one argument.
 */
namespace FootbalTycoon.Configs
{
	public sealed class FundraiserScreenStrings
	{
		public string MoneyCaption = "Money";

		public string DonorBonusCaption = "Donor bonus";

		public string DonorBonusGrantedFormat = "{0} Bonus Granted!";

		public string EventCaption = "Fundraiser";

		public string EventBonusGrantedFormat = "{0}\nBONUS!";

		public string EventHint = "Tap quickly to beat the fundraiser and get the bonus!";
	}
}
