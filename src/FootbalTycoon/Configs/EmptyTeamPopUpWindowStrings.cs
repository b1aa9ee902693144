/*
 * Holds the default English texts shown when there are no players, for a pop-up and a fitness
 * label.
 */
namespace FootbalTycoon.Configs
{
	public sealed class EmptyTeamPopUpWindowStrings
	{
		public string PopUpText = "There is no players to train.";
		public string Button = "OK";
		public string EmptyTeamFitnessText = "No players";
	}
}
