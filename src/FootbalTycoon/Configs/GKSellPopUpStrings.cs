namespace FootbalTycoon.Configs
{
	/// <summary>
	/// Shown by the replace window when the line-up has no goalkeeper and a field player is picked.
	/// </summary>
	public sealed class GKSellPopUpStrings
	{
		public string Caption = "No Goalkeeper";
		public string Text = "Your line-up has no goalkeeper. Pick a goalkeeper for this place, or sell a player and buy one on the transfer market.";
		public string Button = "OK";
	}
}
