/*
 * Announces a newly reached popularity level. The fixed caption, description and button texts are
 * set once in OnStart. The sub-caption is rebuilt on every pop-up start from the level passed as
 * the first argument. The button plays a click and closes.
 */
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.PopUps.PopularityLevelUpPopUp
{
	/// <summary>
	/// Tells the popularity level just reached, passed as the first argument.
	/// </summary>
	public sealed class PopularityLevelUpPopUpWindow : PopUpWindowController
	{
		[SerializeField] private Text           _caption;
		[SerializeField] private Text           _subCaption;
		[SerializeField] private Text           _description;
		[SerializeField] private Text           _buttonText;
		[SerializeField] private ExtendedButton _button;

		protected override void OnStart()
		{
			base.OnStart();

			_caption.text = AppConfig.Texts.LuxuryWindow.LevelUpCaption;
			_description.text = AppConfig.Texts.LuxuryWindow.LevelUpDescription;
			_buttonText.text = AppConfig.Texts.LuxuryWindow.LevelUpButton;
			_button.PointerClick.AddListener(OnButtonClicked);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			_button.PointerClick.RemoveListener(OnButtonClicked);
		}

		protected override void OnPopUpStart(object[] args)
		{
			base.OnPopUpStart(args);

			// args[0] is unboxed as int, so the caller must pass a boxed int. Any other boxed
			// type, such as a long, throws an invalid cast here, and a missing argument fails on
			// the index.
			_subCaption.text = string.Format(AppConfig.Texts.LuxuryWindow.LevelUpSubCaptionFormat, (int) args[0]);
		}

		private void OnButtonClicked()
		{
			SoundManager.Instance.PlayEffect(SoundEffect.OkButtonClick);
			Close();
		}
	}
}
