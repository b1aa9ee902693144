/*
 * Holds the default English texts for a pop-up offering to replace the coach. In OfferText the
 * dollar sign is literal text, since the literal is not interpolated, and {0} is the only
 * placeholder.
 */
namespace FootbalTycoon.Configs
{
	public sealed class CoachReplacePopUpStrings
	{
		public string Caption = "Replace Coach?";
		public string AcceptButton = "Yes";
		public string CancelButton = "No";
		public string OfferText = "Have you been losing a lot of games lately? Fans aren't fond of your current coach? Replacing your coach might help! \n\nReplace coach for ${0}?";
	}
}
