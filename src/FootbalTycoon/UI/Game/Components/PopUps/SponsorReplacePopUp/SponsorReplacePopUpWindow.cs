/*
 * Asks whether to replace a current sponsor. At each pop-up start, the warning text is built from
 * the time span passed as the first argument, and the yes and no captions are set with it. Result
 * starts false and turns true only through the yes button, for code that reads it after the window
 * closes.
 */
using System;
using FootbalTycoon.Domain;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.SponsorReplacePopUp
{
	/// <summary>
	/// Asks whether to replace the current sponsor of a type; the model is the offered sponsor and
	/// the first argument the time left until the current sponsor's payment.
	/// </summary>
	public sealed class SponsorReplacePopUpWindow : PopUpWindowControllerWithModel<Sponsor>
	{
		[SerializeField] private TextMeshProUGUI _caption;
		[SerializeField] private TextMeshProUGUI _text;
		[SerializeField] private TextMeshProUGUI _yesButtonText;
		[SerializeField] private TextMeshProUGUI _noButtonText;
		[SerializeField] private ExtendedButton _yesButton;
		[SerializeField] private ExtendedButton _noButton;

		/// <summary>
		/// Stays false when the window is left by the no button or the back key.
		/// </summary>
		public bool Result { get; private set; }

		protected override void OnStart()
		{
			base.OnStart();
			_yesButton.PointerClick.AddListener(OnYesButtonClicked);
			_noButton.PointerClick.AddListener(OnNoButtonClicked);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			_yesButton.PointerClick.RemoveListener(OnYesButtonClicked);
			_noButton.PointerClick.RemoveListener(OnNoButtonClicked);
		}

		protected override void OnPopUpStart(object[] args)
		{
			base.OnPopUpStart(args);
			_caption.text = AppConfig.Texts.SponsorPopUps.WarningCaption;
			_text.text = string.Format(AppConfig.Texts.SponsorPopUps.ReplaceSponsorText,
				UIService.GetNextDateFormattedTime((TimeSpan) args[0]));
			_yesButtonText.text = AppConfig.Texts.SponsorPopUps.YesButton;
			_noButtonText.text = AppConfig.Texts.SponsorPopUps.NoButton;
		}

		/// <summary>
		/// Empty, because the sponsor model adds nothing to the display.
		/// </summary>
		protected override void OnPopUpWindowModelChanged(Sponsor model)
		{
		}

		private void OnYesButtonClicked()
		{
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
			Result = true;
			Close();
		}

		private void OnNoButtonClicked()
		{
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
			// No takes the same path as the Android back button, which leaves Result false.
			OnAndroidBackButtonDown();
		}
	}
}
