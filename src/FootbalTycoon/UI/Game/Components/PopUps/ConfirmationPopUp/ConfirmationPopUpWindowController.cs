using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.ConfirmationPopUp
{
	/// <summary>
	/// Yes/no pop-up; the caller reads Result when it closes.
	/// </summary>
	public class ConfirmationPopUpWindowController : PopUpWindowController
	{
		/// <summary>
		/// Set by the yes (true) or no (false) button just before the window closes.
		/// </summary>
		public bool Result;

		[SerializeField] protected TextMeshProUGUI _caption;
		[SerializeField] protected TextMeshProUGUI _text;
		[SerializeField] protected TextMeshProUGUI _yesButtonText;
		[SerializeField] protected TextMeshProUGUI _noButtonText;
		[SerializeField] private ExtendedButton _yesButton;
		[SerializeField] private ExtendedButton _noButton;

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

		private void OnYesButtonClicked()
		{
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
			Result = true;
			Close();
		}

		private void OnNoButtonClicked()
		{
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
			Result = false;
			Close();
		}
	}
}
