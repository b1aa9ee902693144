/*
 * Holds the default English prompt and buttons asking whether to view a sponsor's short ad.
 */
namespace FootbalTycoon.Configs
{
	public sealed class SponsorVideoWindowStrings
	{
		public string PopUpText = "This sponsor requires you to view a short ad. View it now?";
		public string ButtonOk = "OK";
		public string ButtonCancel = "Cancel";
	}
}
