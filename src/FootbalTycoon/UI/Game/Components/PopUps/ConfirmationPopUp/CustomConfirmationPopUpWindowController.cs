namespace FootbalTycoon.UI.Game.Components.PopUps.ConfirmationPopUp
{
	/// <summary>
	/// Confirmation with the caller's texts: args are caption, text, yes button and no button.
	/// </summary>
	public class CustomConfirmationPopUpWindowController : ConfirmationPopUpWindowController
	{
		protected override void OnPopUpStart(object[] args)
		{
			base.OnPopUpStart(args);
			_caption.text = (string) args[0];
			_text.text = (string) args[1];
			_yesButtonText.text = (string) args[2];
			_noButtonText.text = (string) args[3];
		}
	}
}
