/*
 * Holds the default English caption, text and button for the pop-up saying the team was
 * disqualified from a match.
 */
namespace FootbalTycoon.Configs
{
	public sealed class GameDisqualificationPopUpWindowStrings
	{
		public string Caption = "Warning";
		public string Text = "Your team was disqualified from participating in this match due to not having the minimum required number of players";
		public string Button = "Back";
	}
}
