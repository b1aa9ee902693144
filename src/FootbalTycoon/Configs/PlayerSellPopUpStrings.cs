/*
 * Holds the default English texts for the sell confirmation pop-up; Caption takes one argument and
 * Description takes two, with \n breaking its lines.
 */
namespace FootbalTycoon.Configs
{
	public sealed class PlayerSellPopUpStrings
	{
		public string Caption = "Sell {0}?";
		public string AcceptButton = "Yes";
		public string CancelButton = "No";
		public string Description = "By selling this player you agree to pay his entire season wage contract which will be deducted from the player's market value.\nAre you sure you want to sell \n{0} for the amount of {1}?";
	}
}
