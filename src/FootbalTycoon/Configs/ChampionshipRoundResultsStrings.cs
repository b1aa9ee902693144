/*
 * Holds the default English captions for a round results screen; CaptionLeague and SubCaption each
 * take one argument, and ScoreFormat takes two.
 */
namespace FootbalTycoon.Configs
{
	public sealed class ChampionshipRoundResultsStrings
	{
		public string CaptionLeague = "Division {0}";
		public string CaptionCup = "Champions League";
		public string SubCaption = "Round {0} Results";
		public string ContinueButton = "Continue";
		public string ScoreFormat = "{0} - {1}";
	}
}
