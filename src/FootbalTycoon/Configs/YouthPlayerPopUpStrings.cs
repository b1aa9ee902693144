/*
 * Holds the default English texts for the youth player pop-up; Caption and Description each take
 * one argument.
 */
namespace FootbalTycoon.Configs
{
	public sealed class YouthPlayerPopUpStrings
	{
		public string Caption = "{0} Joins";
		public string Description = "{0} Will be joining the team from the youth squad";
		public string TextButton = "OK";
	}
}
