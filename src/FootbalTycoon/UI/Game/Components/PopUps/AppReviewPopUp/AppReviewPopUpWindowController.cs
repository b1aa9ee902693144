/*
 * A rating prompt shown after a match with two buttons that differ only in their click sound.
 * Closing it by either button marks the review as shown, stamps the UTC time, saves the data, and
 * then opens the match results windows.
 */
using System;
using FootbalTycoon.Domain;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using SyroLio.Data;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.AppReviewPopUp
{
    /// <summary>
    /// Asks for a rating after a match. Either answer records the request, so the next one waits
    /// for the review interval; once closed, the round's results follow.
    /// </summary>
    public sealed class AppReviewPopUpWindowController : PopUpWindowControllerWithModel<AppReviewData>
    {
        [SerializeField]
        private TextMeshProUGUI _text;
        [SerializeField]
        private ExtendedButton _rateButton;
        [SerializeField]
        private TextMeshProUGUI _rateButtonText;
        [SerializeField]
        private ExtendedButton _cancelButton;
        [SerializeField]
        private TextMeshProUGUI _cancelButtonText;

        protected override void OnStart()
        {
            base.OnStart();
            _rateButton.PointerClick.AddListener(OnRateButtonClicked);
            _cancelButton.PointerClick.AddListener(OnCancelButtonClicked);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _rateButton.PointerClick.RemoveListener(OnRateButtonClicked);
            _cancelButton.PointerClick.RemoveListener(OnCancelButtonClicked);
        }

        /// <summary>
        /// All texts come from config and none depend on the model, which is why the model-changed
        /// handler is empty.
        /// </summary>
        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);
            _text.text = AppConfig.Texts.AppReviewPopUpWindow.Text;
            _rateButtonText.text = AppConfig.Texts.AppReviewPopUpWindow.RateButton;
            _cancelButtonText.text = AppConfig.Texts.AppReviewPopUpWindow.CancelButton;
        }

        protected override void OnPopUpWindowModelChanged(AppReviewData model)
        {
        }

        /// <summary>
        /// Runs whichever button closed the window, so declining also restarts the wait before the
        /// next request.
        /// </summary>
        protected override void OnClosed()
        {
            base.OnClosed();
            PopUpWindowModel.FirstReviewShown = true;
            PopUpWindowModel.LastReviewDate = DateTime.UtcNow;
            // The data is written to Documents storage at once, so the stamp survives a restart.
            PopUpWindowModel.Save(StorageType.Documents);
        }

        /// <summary>
        /// The match results follow only after the window has closed and been disabled.
        /// </summary>
        protected override void CloseAndDisable()
        {
            base.CloseAndDisable();
            MonoSingleton<MainSingletonController>.Instance.ShowMatchResultsWindows();
        }

        private void OnRateButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            Close();
        }

        private void OnCancelButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
            Close();
        }
    }
}
