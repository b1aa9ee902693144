namespace FootbalTycoon.Configs
{
	/// <summary>
	/// Holds the default English captions for the fans screen; only CaptionFormat takes an
	/// argument, placed after the FC prefix, and the other fields are fixed labels.
	/// </summary>
	public sealed class FansScreenStrings
	{
		public string CaptionFormat = "FC {0}";
		public string StadiumFacilitiesCaption = "Stadium Facilities";
		public string TeamPerformanceCaption = "Team Performance";
		public string CoachCaption = "Coach";
		public string PlayerReactionCaption = "Player reaction";
		public string IncomePerMatchCaption = "Income From Fans Each Match";
	}
}
