namespace FootbalTycoon.Configs
{
	/// <summary>
	/// Holds the default English captions and button text for the jersey design screen, covering
	/// the color picker and the pattern choice; none of them take arguments.
	/// </summary>
	public sealed class JerseySelectionStrings
	{
		public string ColorPickerCaption = "Tap the color you wish to choose";
		public string JerseySelectionCaption = "Design your Jersey!";
		public string ChoosePattern = "Choose pattern";
		public string TapColors = "Tap the colors to change";
		public string Button = "Continue";
	}
}
