/*
 * Popup for choosing a language, opened from the settings. On start it sets the caption and button
 * text and wires Continue, which plays a click and closes the window. The listener is removed
 * again when resources are released.
 */
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using SyroLio.Localisation;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.LanguageSelectionWindow
{
	/// <summary>
	/// Language selection opened from the settings; Continue closes it.
	/// </summary>
	public sealed class SettingsLanguageSelectionWindowController : PopUpWindowControllerWithModel<LocalisationData>
	{
		[SerializeField] private TextMeshProUGUI _caption;
		[SerializeField] private TextMeshProUGUI _continueButtonText;
		[SerializeField] private ExtendedButton _continueButton;

		protected override void OnStart()
		{
			base.OnStart();
			_caption.text = AppConfig.Texts.SettingsScreen.LanguageButton;
			_continueButtonText.text = AppConfig.Texts.SettingsScreen.LanguageSelectionContinueButton;
			_continueButton.PointerClick.AddListener(OnContinueButtonClicked);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			_continueButton.PointerClick.RemoveListener(OnContinueButtonClicked);
		}

		/// <summary>
		/// The LocalisationData model is not drawn by this window, so a model change updates
		/// nothing.
		/// </summary>
		protected override void OnPopUpWindowModelChanged(LocalisationData model)
		{
		}

		private void OnContinueButtonClicked()
		{
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
			Close();
		}
	}
}
