/*
 * Holds the default English texts for the player retirement pop-up; CaptionFormat takes one
 * argument and Description takes two.
 */
namespace FootbalTycoon.Configs
{
	public sealed class PlayerRetiredPopUpStrings
	{
		public string CaptionFormat = "{0} RETIRED";
		public string Description = "Your {0}, {1} has decided to retire from the team.\n\nYou can scout and recruit a new player via the team screen.";
		public string ButtonCaption = "OK";
	}
}
