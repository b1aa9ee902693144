/*
 * Holds the default English captions, buttons and texts for the league-change pop-ups: promotion,
 * demotion, no change, and finishing the premier league.
 */
namespace FootbalTycoon.Configs
{
	public sealed class LeagueChangePopUpsStrings
	{
		public string PromotedCaption = "Congratulations";
		public string DemoteCaption = "OH NO!";
		public string UnchangedCaption = "Try harder next time...";
		public string ExcellentButton = "Excellent!";
		public string OkButton = "OK";
		
		public string PremierLeagueFinished = "You have finished the premier league!";
		
		/// <summary>
		/// Each of the three TextFormat fields takes one argument, and each uses \n to split its
		/// text over two lines.
		/// </summary>
		public string PromotedTextFormat = "You have been Promoted to \nDivision {0}!";
		public string DemotedTextFormat = "You have been Demoted to \nDivision {0}!";
		public string UnchangedTextFormat = "Not enough points to be promoted.\nPlay again on Division {0}";
	}
}
