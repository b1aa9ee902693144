/*
 * Holds the default English texts for the sponsor pop-ups: payment and cancellation letters, a
 * warning before changing plan, and a notice after the sponsor changes.
 */
namespace FootbalTycoon.Configs
{
	public sealed class SponsorPopUpsStrings
	{
		public string CongratulationCaption = "Congratulations!";
		/// <summary>
		/// Takes two arguments; the $ before {1} is literal text because the literal is not
		/// interpolated, and each \n breaks a line where written.
		/// </summary>
		public string PaymentText = "Dear {0}\n\nPlease accept the following grant of \n${1} for your club's efforts.\nKeep growing your fanbase for even better \nsponsorship offers.";
		public string CancellationText = "Dear {0}\n\nSince your fanbase has dropped below what was\npreviously agreed upon, our contract has now been\ncancelled.\n\nWe will publish new offers that may be more suitable\nfor your current fan count as they become available.";
		/// <summary>
		/// ReplaceSponsorText and SponsorChangedText each take one argument.
		/// </summary>
		public string ReplaceSponsorText = "Your current sponsorship will pay in {0}.\nIf you choose to change your plan now, you will not receive the money from your current plan\n\nChange plan?";
		public string YoursSincerly = "Yours Sincerely,";
		public string ExcellentButton = "Excellent!";
		public string OkButton = "OK";
		public string WarningCaption = "Warning";
		public string YesButton = "Yes";
		public string NoButton = "No";
		public string SponsorChangedText = "You have a new sponsor. Your next payment will be in {0}.";
	}
}
