/*
 * Default English practice-screen texts; AdText, FitnessCaption and PreTrainingText take one {0}
 * argument, the last two followed by a literal percent sign.
 */
namespace FootbalTycoon.Configs
{
	public sealed class PracticeScreenStrings
	{
		public string PracticeBonus = "Practice Bonus";

		public string MoneyCaption = "Money";

		public string AdBallButton = "SURE!";

		public string AdText = "Watch a short video and receive a {0} bonus?";

		public string FitnessCaption = "Fitness {0}%";

		public string PreTrainingText =
			"The manager decided you will work on some intensive training drills. If you complete the challenge, you will earn extra {0}%";
	}
}
