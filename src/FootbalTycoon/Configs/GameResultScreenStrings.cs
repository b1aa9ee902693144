/*
 * Holds the default English texts for the match result screen; ScoreFormat takes two arguments and
 * TimeFormat appends an apostrophe to one.
 */
namespace FootbalTycoon.Configs
{
	public sealed class GameResultScreenStrings
	{
		public string ScoreFormat = "{0}-{1}";
		public string CaptionStart = "Game in progress";
		public string CaptionEnd = "Game Result";
		public string TimeFormat = "{0}'";
		public string ButtonCaption = "Round Results";
	}
}
