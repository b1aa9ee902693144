/*
 * Holds the default English texts for the too-few-players warning; the 11 in Text is fixed text,
 * not a placeholder.
 */
namespace FootbalTycoon.Configs
{
	public sealed class InsufficientPlayerWarningPopUpWindowStrings
	{
		public string Caption = "Warning";
		public string Text = "Your team  doesn't have the minimum number of 11 players in order to qualify for the match. It's time to recruit some new players!";
		public string Button = "Back";
	}
}
