/*
 * Holds the default English format for the upcoming match line, which takes two arguments.
 */
namespace FootbalTycoon.Configs
{
	public sealed class TopPanelStrings
	{
		public string MatchAgainstFormat = "Match against {0} in {1}";
	}
}
