/*
 * Holds the default English prompt and two button captions for a rate-the-app pop-up.
 */
namespace FootbalTycoon.Configs
{
	public sealed class AppReviewPopUpWindowStrings
	{
		public string Text = "RATE US 5 STARS";
		public string RateButton = "Rate Us";
		public string CancelButton = "Not Now";
	}
}
