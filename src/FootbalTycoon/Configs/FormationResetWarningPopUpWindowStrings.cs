namespace FootbalTycoon.Configs
{
	public sealed class FormationResetWarningPopUpWindowStrings
	{
		public string Caption = "Warning";
		/// <summary>
		/// Shown when the team's formation was set back to its default line-up.
		/// </summary>
		public string Text = "Your team formation has been reset. Check your line-up in Team Management before the next match.";
		public string Button = "OK";
	}
}
