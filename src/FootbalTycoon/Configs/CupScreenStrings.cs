/*
 * Holds the default English captions and labels for the Champions League screen; TeamNameFormat
 * puts its one argument after the FC prefix.
 */
namespace FootbalTycoon.Configs
{
	public sealed class CupScreenStrings
	{
		public string DefaultCaption = "Champions League";
		public string ResultsCaption = "Champions League Results";
		public string TeamNameFormat = "FC {0}";

		public string PlaceholderTeamName = "TBD";
		public string BackButton = "Back";
	}
}
