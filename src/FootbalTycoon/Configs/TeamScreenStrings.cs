/*
 * Default English texts for the team management screen, its squad table headers, chemistry help
 * and missing-player popup, kept as reassignable public string fields.
 */
namespace FootbalTycoon.Configs
{
	public sealed class TeamScreenStrings
	{
		/// <summary>
		/// {0} is the group shown in the caption; for example, 2 gives 'Group 2'.
		/// </summary>
		public string ChemistryGroup = "Group {0}";

		public string PersonalityHelpCaption = "Matching players personalities by groups increases the team's chemistry bonus";

		public string CountryHelpCaption = "Matching players countries by groups increases the team's chemistry bonus";

		/// <summary>
		/// Prefixes the {0} argument with 'FC '; TeamChemistryCaptionFormat below has no slot, so
		/// formatting it returns the text unchanged.
		/// </summary>
		public string TeamPlayerListCaptionFormat = "FC {0} Management";

		public string TeamChemistryCaptionFormat = "Team Management";

		public string CoachName = "Coach:";

		public string TableCaption = "SQUAD";

		public string PositionCaption = "Position";

		public string NameCaption = "Name";

		public string AgeCaption = "Age";

		public string RatingCaption = "Rating";

		public string FitnessCaption = "Fitness";

		public string PurchaseCaption = "Add Player";

		public string NoOffersAvailableCaption = "No offers available";

		public string BackButton = "Back";

		public string ChemistrySliderCaption = "Chemistry Bonus";

		public string ChemistrySliderHint = "Match players by country and personality to increase your chemistry bonus";

		public string MissingPlayerPopupCaption = "Missing Player";

		public string MissingPlayerPopupText = "Your team has missing players, please make sure you Add Player to have your team complete";
	}
}
