/*
 * Holds the default English captions for the sponsors list; OfferFormat takes two arguments and
 * puts them on two lines.
 */
namespace FootbalTycoon.Configs
{
	public sealed class SponsorsWindowStrings
	{
		public string SponsorsCaption = "Sponsors";
		public string OfferCaption = "Offer";
		public string FansRequiredCaption = "Fans Required";
		public string OfferFormat = "${0}/\n{1}";
	}
}
