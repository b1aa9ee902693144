/*
 * Ends the game after bankruptcy and restarts it from scratch. Pressing the button clears the main
 * controller's model and puts a fresh app model in place. It then deletes the saved JSON files of
 * every part of the game state and copies the review data, purchase data, analytics and settings
 * over from the old model. Last, it closes the window and loads the loading screen. The Android
 * back button is turned off, so the button is the only way out.
 */
using FootbalTycoon.Domain;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Loading;
using SyroLio.Core;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using SyroLio.UI;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.BankruptcyWindow
{
    /// <summary>
    /// Game over: the club stayed in debt past the deadline. The button wipes the game's progress,
    /// keeping purchases, review data, analytics and settings, and starts again from the loading
    /// screen, as the settings' reset does.
    /// </summary>
    public sealed class BankruptcyWindowController : PopUpWindowController
    {
        [SerializeField]
        private TextMeshProUGUI _caption;
        [SerializeField]
        private TextMeshProUGUI _text;
        [SerializeField]
        private ExtendedButton _gameOverButton;
        [SerializeField]
        private TextMeshProUGUI _gameOverButtonText;

        protected override void OnStart()
        {
            base.OnStart();
            _gameOverButton.PointerClick.AddListener(OnGameOverButtonClicked);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _gameOverButton.PointerClick.RemoveListener(OnGameOverButtonClicked);
        }

        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);
            _caption.text = AppConfig.Texts.BankruptcyWindow.BankruptcyLabel;
            _text.text = AppConfig.Texts.BankruptcyWindow.BankruptcyText;
            _gameOverButtonText.text = AppConfig.Texts.NonFunctioningSlideWindows.ButtonTextGameOver;
        }

        /// <summary>
        /// Left empty so that the back button can't dismiss the game-over state.
        /// </summary>
        protected override void OnAndroidBackButtonDown()
        {
        }

        private void OnGameOverButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);

            MonoSingleton<MainSingletonController>.Instance.Model = null;
            // The old model is read before the new model is set, so the sections kept below can
            // still be copied over from it afterwards.
            var oldModel = UpdatedAppModel.Instance;
            MonoSingleton<AppController>.Instance.Model = new UpdatedAppModel();

            // Each call removes that type's saved file from Documents storage, so none of the old
            // progress is loaded again when the loading screen runs.
            Delete<UserProfile>();
            Delete<StadiumFacilities>();
            Delete<UserChampionships>();
            Delete<UserSponsors>();
            Delete<UserNews>();
            Delete<Team>();
            Delete<Fans>();
            Delete<UserTrophies>();
            Delete<UserOffers>();
            Delete<UserLoans>();
            Delete<UserInvestments>();
            Delete<UserTransferMarket>();

            // These sections are copied after the deletes and onto the fresh model, so they
            // outlive the reset while everything else starts empty.
            MonoSingleton<AppController>.Instance.Model.AppReviewData = oldModel.AppReviewData;
            MonoSingleton<AppController>.Instance.Model.InAppData = oldModel.InAppData;
            MonoSingleton<AppController>.Instance.Model.Flurry = oldModel.Flurry;
            MonoSingleton<AppController>.Instance.Model.Settings = oldModel.Settings;

            Close();
            // The window is closed before the scene change, so the restart begins with no pop-up
            // left open.
            UIManager.Load(typeof(LoadingScreenSceneController));
        }

        /// <summary>
        /// Builds the file name from the type's own GetName, so each Delete call above removes
        /// exactly the file that type saves.
        /// </summary>
        private static void Delete<T>() where T : UnityConfig<T, JSonSerializationPolicy>, new()
        {
            UnityConfig<T, JSonSerializationPolicy>.Delete(StorageType.Documents, UnityConfig<T, JSonSerializationPolicy>.GetName());
        }
    }
}
