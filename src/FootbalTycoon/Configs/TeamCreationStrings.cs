/*
 * Holds the default English captions for the club creation form; the 3-12 character ranges are
 * fixed text and enforce no limit themselves.
 */
namespace FootbalTycoon.Configs
{
	public sealed class TeamCreationStrings
	{
		public string Caption = "Create your Club!";
		public string UserNameCaption = "Your name (3-12 chars)";
		public string TeamNameCaption = "Team name (3-12 chars)";
		public string StadiumNameCaption = "Your team's stadium (3-12 chars)";
		public string ButtonCaption = "Continue";
	}
}
