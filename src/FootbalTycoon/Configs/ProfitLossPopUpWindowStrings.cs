namespace FootbalTycoon.Configs
{
	/// <summary>
	/// Warning shown when the season's projected balance is negative; its button leads to the
	/// funds window.
	/// </summary>
	public sealed class ProfitLossPopUpWindowStrings
	{
		public string Caption = "Season Loss Ahead";
		public string Text = "Your club is heading for a loss this season: the expected income does not cover the wages, the loan and the expenses.\n\nSell some players or find more money before the season ends.";
		public string Button = "Check Funds";
	}
}
