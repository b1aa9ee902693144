namespace FootbalTycoon.Configs
{
	/// <summary>
	/// Holds the default English titles and messages for the fans' reaction window, one pair for
	/// cheering fans and one for devastated fans; none of them take format arguments.
	/// </summary>
	public sealed class FansImpressionsWindowStrings
	{
		public string TitleCheering = "Fans Cheering";
		public string TitleDevastated = "Fans Devastated";
		public string MessageCheeringText = "Fans are cheering your latest win. They love you, their club owner!";
		public string MessageDevastatedText = "Fans are devastated after this loss. To cheer them up, it's time to buy new players and upgrade the team's stadium facilities.";
	}
}
