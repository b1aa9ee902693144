using FootbalTycoon.UI.Components;

namespace FootbalTycoon.UI.Game.Components.PopUps.UpgradeStadiumFacilityPopUp
{
	/// <summary>
	/// Hint shown over the stadium facilities window that the fans want facilities bought or
	/// upgraded.
	/// </summary>
	public sealed class UpgradeStadiumFacilityPopUpWindow : MessagePopUpWindowController
	{
		protected override void OnPopUpStart(params object[] args)
		{
			base.OnPopUpStart(args);
			_caption.text = AppConfig.Texts.StadiumFacilitiesScreen.UpgradeFacilityPopupCaption;
			_text.text = AppConfig.Texts.StadiumFacilitiesScreen.UpgradeFacilityPopupText;
		}
	}
}
