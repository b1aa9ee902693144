/*
 * Shows one unread news item from an UnreadNewsPopUpWindowModel. When the model is applied, it
 * plays a newspaper sound and fills the caption, team name, date and news text. The go-to-news
 * button is hidden unless the model allows opening news. Going to news empties every unread item,
 * saves and marks the user's news as changed, closes this pop-up and opens the news window on the
 * same data; back only closes.
 */
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.NewsWindow;
using SyroLio.Core;
using SyroLio.Data;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.UnreadNewsPopUp
{
    /// <summary>
    /// Shows one unread news item; "Go to news" clears the unread news and opens the news window.
    /// </summary>
    public sealed class UnreadNewsPopUpWindowController : PopUpWindowControllerWithModel<UnreadNewsPopUpWindowModel>
    {
        [SerializeField]
        private TextMeshProUGUI _caption;
        [SerializeField]
        private TextMeshProUGUI _teamName;
        [SerializeField]
        private TextMeshProUGUI _date;
        [SerializeField]
        private TextMeshProUGUI _text;
        [SerializeField]
        private ExtendedButton _goToNewsButton;
        [SerializeField]
        private TextMeshProUGUI _goToNewsButtonText;
        [SerializeField]
        private ExtendedButton _backButton;
        [SerializeField]
        private TextMeshProUGUI _backButtonText;

        protected override void OnStart()
        {
            base.OnStart();
            _goToNewsButton.PointerClick.AddListener(OnGoToNewsButtonClicked);
            _backButton.PointerClick.AddListener(OnBackButtonClicked);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _goToNewsButton.PointerClick.RemoveListener(OnGoToNewsButtonClicked);
            _backButton.PointerClick.RemoveListener(OnBackButtonClicked);
        }

        protected override void OnPopUpWindowModelApplied(UnreadNewsPopUpWindowModel model)
        {
            base.OnPopUpWindowModelApplied(model);

            // A null model is still passed to the base first and is then ignored here, so the
            // texts keep what they showed before.
            if (model == null)
            {
                return;
            }

            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.NewsPaperOpen);
            _caption.text = AppConfig.Texts.NewsScreen.Caption;
            _teamName.text = string.Format(AppConfig.Texts.MainScreen.CaptionFormat, model.Team.Name);
            // In a custom .NET format the slash is the culture's date separator, so the separator
            // shown follows the current culture.
            _date.text = model.NewsEvent.Date.ToString("dd/MM/yyyy");
            _text.text = model.NewsEvent.Type.GetNewsText();
            _goToNewsButtonText.text = AppConfig.Texts.NewsScreen.PopUpButtonGoToNews;
            _backButtonText.text = AppConfig.Texts.NewsScreen.PopUpButtonBack;
            // When the model says news cannot be opened, back is the only button left.
            _goToNewsButton.gameObject.SetActive(model.CanOpenNews);
        }

        /// <summary>
        /// Empty, because all filling happens in OnPopUpWindowModelApplied.
        /// </summary>
        protected override void OnPopUpWindowModelChanged(UnreadNewsPopUpWindowModel model)
        {
        }

        private void OnGoToNewsButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
            var userNews = PopUpWindowModel.UserNews;
            // The whole unread list is cleared, not only the item shown, so every unread item
            // counts as read after one visit.
            userNews.UnreadNews.Clear();
            // Saved to Documents storage so the cleared list persists, then marked as changed.
            userNews.Save(StorageType.Documents);
            userNews.SetChanged();
            // This pop-up closes before the news window is created, and the news window takes the
            // same userNews object as its model.
            Close();
            MonoSingleton<PopUpController>.Instance.CreateOverlayWindowWithModel<NewsWindowController>(userNews);
        }

        private void OnBackButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
            Close();
        }
    }
}
