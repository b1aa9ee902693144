/*
 * Holds the default English texts for the main screen buttons; SeasonFormat, DivisionFormat and
 * SeasonDivisionFormat each take two arguments.
 */
namespace FootbalTycoon.Configs
{
	public sealed class MainScreenButtonStrings
	{
		public string FundsCaption = "Funds";
		public string SeasonFormat = "Season {0}/{1}";
		public string DivisionFormat = "Division {0} | {1} place";
		public string SeasonDivisionFormat = "{0} | {1}";
		public string WorldCupText = "World Cup";
	}
}
