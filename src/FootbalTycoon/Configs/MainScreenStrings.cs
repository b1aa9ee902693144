/*
 * Holds the default English captions for the main screen's buttons and labels, plus the
 * confirmation dialog for fast-forwarding to the next game.
 */
namespace FootbalTycoon.Configs
{
	public sealed class MainScreenStrings
	{
		public string CaptionFormat = "FC {0}";
		public string SponsorsButton = "Sponsors";
		public string TeamButton = "Team";
		public string StadiumFacilitiesButton = "Stadium Facilities";
		public string TrainingFacilitiesButton = "Training Facilities";
		public string TeamFitnessCaption = "Team Fitness";
		public string SkipToMatchButton = "Skip to Match";
		public string FansCaption = "Fans";
		/// <summary>
		/// The four FastForward fields make up one yes/no dialog; CaptionFormat is the only field
		/// in this class that takes an argument.
		/// </summary>
		public string FastForwardWarningCaption = "Warning";
		public string FastForwardText = "Are you sure that you want to fast forward time to the date of the next game?";
		public string FastForwardYesButton = "Yes";
		public string FastForwardNoButton = "No";
	}
}
