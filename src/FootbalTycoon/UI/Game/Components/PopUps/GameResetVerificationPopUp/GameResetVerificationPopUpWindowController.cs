using FootbalTycoon.UI.Game.Components.PopUps.ConfirmationPopUp;

namespace FootbalTycoon.UI.Game.Components.PopUps.GameResetVerificationPopUp
{
	/// <summary>
	/// Asks before the game is reset; Result is true when the player agreed.
	/// </summary>
	public sealed class GameResetVerificationPopUpWindowController : ConfirmationPopUpWindowController
	{
		protected override void OnPopUpStart(object[] args)
		{
			base.OnPopUpStart(args);
			_caption.text = AppConfig.Texts.SettingsScreen.ResetVerificationWindowCaption;
			_text.text = AppConfig.Texts.SettingsScreen.ResetVerificationWindowText;
			_yesButtonText.text = AppConfig.Texts.SettingsScreen.ResetVerificationWindowYesButton;
			_noButtonText.text = AppConfig.Texts.SettingsScreen.ResetVerificationWindowNoButton;
		}
	}
}
