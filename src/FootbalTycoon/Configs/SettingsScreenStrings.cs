/*
 * Holds the default English labels for the settings screen, plus the texts of two confirmation
 * dialogs: one for a game reset and one for disconnecting from Facebook.
 */
namespace FootbalTycoon.Configs
{
	public sealed class SettingsScreenStrings
	{
		public string Caption = "Settings";
		public string TrophiesButton = "Trophies";
		public string MusicToggle = "Music";
		public string SoundEffectsToggle = "Sound Effects";
		public string NotificationsToggle = "Notifications";
		public string ResetButton = "Reset Game";
		/// <summary>
		/// This is the only placeholder in the class; {0} sits inside the parentheses after the
		/// label.
		/// </summary>
		public string RemoveAds = "Remove Ads ({0})";
		
		public string LanguageButton = "Select Language";
		public string RestorePurchasesButton = "Restore Purchases";
		public string LanguageSelectionContinueButton = "Continue";

		//Reset verification window
		public string ResetVerificationWindowCaption = "Game Reset";
		public string ResetVerificationWindowText = "This will reset the game, removing all progress, league position and money (including purchased money). Reset Progress?";
		public string ResetVerificationWindowYesButton = "Yes";
		public string ResetVerificationWindowNoButton = "No";
		
		public string FacebookLogoutWindowCaption = "Disconnect from Facebook";
		public string FacebookLogoutWindowText = "Are you sure you want to disconnect from your Facebook account?\n\nDisconnecting from your Facebook account may result in loss of game data and save status.";
		/// <summary>
		/// The Yes field holds "Stay Connected" and the No field holds "Disconnect"; match each
		/// button to its action by this text, not by the field name.
		/// </summary>
		public string FacebookLogoutWindowYesButton = "Stay Connected";
		public string FacebookLogoutWindowNoButton = "Disconnect";


	}
}
