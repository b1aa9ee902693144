/*
 * Announces that a new sponsor has been signed. The fixed caption and button texts are set once in
 * OnStart, and a notification sound plays on each pop-up start. When the model is set, it fills
 * the text with the time until the first payment and loads the sponsor's logo. OK plays a click
 * and closes.
 */
using FootbalTycoon.Enums;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.PopUps.SponsorChangedPopUp
{
	/// <summary>
	/// Tells that the new sponsor is signed and when its first payment comes.
	/// </summary>
	public sealed class SponsorChangedPopUpWindow : PopUpWindowControllerWithModel<SponsorChangedPopUpWindowModel>
	{
		[SerializeField] private TextMeshProUGUI _caption;
		[SerializeField] private TextMeshProUGUI _text;
		[SerializeField] private TextMeshProUGUI _okButtonText;
		[SerializeField] private Image _logo;
		[SerializeField] private ExtendedButton _okButton;

		protected override void OnStart()
		{
			base.OnStart();
			_caption.text = AppConfig.Texts.SponsorPopUps.CongratulationCaption;
			_okButtonText.text = AppConfig.Texts.SponsorPopUps.ExcellentButton;
			_okButton.PointerClick.AddListener(OnOkButtonClicked);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			_okButton.PointerClick.RemoveListener(OnOkButtonClicked);
		}

		protected override void OnPopUpStart(object[] args)
		{
			base.OnPopUpStart(args);
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.SponsorNotification);
		}

		protected override void OnPopUpWindowModelChanged(SponsorChangedPopUpWindowModel model)
		{
			_text.text = string.Format(AppConfig.Texts.SponsorPopUps.SponsorChangedText,
				UIService.GetNextDateFormattedTime(model.TimeToPayment));
			// The logo is looked up in Resources under the Jersey type name followed by the
			// company name, so a sprite must exist under that combined name; Resources.Load
			// returns null when none does.
			_logo.sprite = Resources.Load<Sprite>(string.Format("{0}{1}", SponsorType.Jersey, model.Sponsor.Company));
		}

		private void OnOkButtonClicked()
		{
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
			Close();
		}
	}
}
