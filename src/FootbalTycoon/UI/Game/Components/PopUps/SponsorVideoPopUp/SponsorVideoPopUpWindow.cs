/*
 * Asks the player to watch a video before a sponsor is hired. All texts are fixed and set once in
 * OnStart. Result is true only after OK, which closes the window; cancel goes through the Android
 * back-button path and leaves Result false.
 */
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.SponsorVideoPopUp
{
	/// <summary>
	/// Asks the player to view a short ad before the sponsor is hired; Result is true when the
	/// player agreed.
	/// </summary>
	public sealed class SponsorVideoPopUpWindow : PopUpWindowController
	{
		[SerializeField] private TextMeshProUGUI _text;
		[SerializeField] private TextMeshProUGUI _okButtonText;
		[SerializeField] private TextMeshProUGUI _cancelButtonText;
		[SerializeField] private ExtendedButton _okButton;
		[SerializeField] private ExtendedButton _cancelButton;

		/// <summary>
		/// Defaults to false; only OnOkButtonClicked sets it.
		/// </summary>
		public bool Result { get; private set; }

		protected override void OnStart()
		{
			base.OnStart();
			_text.text = AppConfig.Texts.SponsorVideoWindow.PopUpText;
			_okButtonText.text = AppConfig.Texts.SponsorVideoWindow.ButtonOk;
			_cancelButtonText.text = AppConfig.Texts.SponsorVideoWindow.ButtonCancel;
			_okButton.PointerClick.AddListener(OnOkButtonClicked);
			_cancelButton.PointerClick.AddListener(OnCancelButtonClicked);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			_okButton.PointerClick.RemoveListener(OnOkButtonClicked);
			_cancelButton.PointerClick.RemoveListener(OnCancelButtonClicked);
		}

		private void OnOkButtonClicked()
		{
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
			Result = true;
			Close();
		}

		private void OnCancelButtonClicked()
		{
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
			// Uses the back-button handling instead of Close, just as the sponsor replace pop-up's
			// no button does.
			OnAndroidBackButtonDown();
		}
	}
}
