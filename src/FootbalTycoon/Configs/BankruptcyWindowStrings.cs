/*
 * Holds the default English labels, texts and button caption for two bankruptcy pop-ups: a warning
 * while the balance is negative, and the notice once the club is shut down.
 */
namespace FootbalTycoon.Configs
{
	public sealed class BankruptcyWindowStrings
	{
		public string BankruptcyWarningLabel = "Warning";
		public string BankruptcyWarningText = "Your club is pending closure.\nYou have negative balance and you are in debts, if things won't change until your next game, your club will get shut down.";
		public string BankruptcyWarningButton = "OK";
		public string BankruptcyLabel = "Bankruptcy";
		public string BankruptcyText = "Your club has been shut down.\nYour debts were not paid in time, and the club has to start again from nothing.";
	}
}
