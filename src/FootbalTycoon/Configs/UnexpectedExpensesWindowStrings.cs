namespace FootbalTycoon.Configs
{
	/// <summary>
	/// Texts of the unexpected expense and unexpected accident windows; the expense's own caption
	/// and text are in TextsConfig's UnexpectedExpenseCaption and UnexpectedExpenseText.
	/// </summary>
	public sealed class UnexpectedExpensesWindowStrings
	{
		public string AccidentCaption = "Unexpected Accident!";
		public string CostCaption = "Cost:";
		public string PayButton = "Pay";
	}
}
