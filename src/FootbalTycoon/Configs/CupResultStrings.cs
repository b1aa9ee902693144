/*
 * Holds the default English captions, texts and buttons for the cup result pop-up, in one victory
 * set and one loss set, with no format arguments.
 */
namespace FootbalTycoon.Configs
{
	public sealed class CupResultStrings
	{
		public string VictoryCaption = "Congratulations";
		public string LossCaption = "OH NO!";
		public string ExcellentButton = "Excellent!";
		public string OkButton = "OK";
		
		public string VictoryText = "You have won the championship!";
		public string LossText = "You have lost the championship!";
	}
}
