namespace FootbalTycoon.Configs
{
	/// <summary>
	/// Holds the default English labels for the pre-match screen; TeamNameFormat takes one
	/// argument, and the other fields are fixed, including the trailing colon in PriceCaption.
	/// </summary>
	public sealed class GamePreparationScreenStrings
	{
		public string Caption = "The Match is About to Begin";
		public string Versus = "VS";
		public string TeamNameFormat = "FC {0}";
		public string PriceCaption = "Price:";
		public string FitnessBonusCaption = "Fitness Bonus";
		public string Button = "Begin Match";
	}
}
