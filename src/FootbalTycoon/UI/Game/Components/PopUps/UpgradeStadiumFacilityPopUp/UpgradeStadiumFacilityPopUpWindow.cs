using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.UpgradeStadiumFacilityPopUp
{
	/// <summary>
	/// Hint shown over the stadium facilities window that the fans want facilities bought or
	/// upgraded.
	/// </summary>
	public sealed class UpgradeStadiumFacilityPopUpWindow : PopUpWindowController
	{
		[SerializeField] private TextMeshProUGUI _caption;
		[SerializeField] private TextMeshProUGUI _text;
		[SerializeField] private ExtendedButton _okButton;

		protected override void OnStart()
		{
			base.OnStart();
			_caption.text = AppConfig.Texts.StadiumFacilitiesScreen.UpgradeFacilityPopupCaption;
			_text.text = AppConfig.Texts.StadiumFacilitiesScreen.UpgradeFacilityPopupText;
			_okButton.PointerClick.AddListener(OnOkButtonClicked);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			_okButton.PointerClick.RemoveListener(OnOkButtonClicked);
		}

		private void OnOkButtonClicked()
		{
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
			Close();
		}
	}
}
