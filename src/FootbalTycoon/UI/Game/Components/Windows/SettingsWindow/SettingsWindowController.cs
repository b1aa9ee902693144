/*
 * Drives the settings pop-up, which edits a GameSettings object held in a SettingsWindowModel.
 * OnPopUpStart fills in the texts and toggle states, then subscribes to the buttons, the toggles
 * and NetworkController.Succeeded. Teardown is split: OnClosed saves the settings and drops the
 * toggle handlers, while OnReleaseResources drops the button and network handlers. The purchase,
 * restore, reset and language flows each open a command or child pop-up and finish in a callback.
 * Restore and reset take their own button's click listener off while in flight and put it back
 * when the flow ends without a reset.
 */
using FootbalTycoon.Components;
using FootbalTycoon.Configs;
using FootbalTycoon.Domain;
using FootbalTycoon.Facebook;
using FootbalTycoon.Localisation;
using FootbalTycoon.Network;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Components.Banner;
using FootbalTycoon.UI.Components.Notifications;
using FootbalTycoon.UI.Components.PlayerView;
using FootbalTycoon.UI.Components.Rating;
using FootbalTycoon.UI.Components.Windows;
using FootbalTycoon.UI.Game.Commands;
using FootbalTycoon.UI.Game.Components.PopUps.ConfirmationPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.GameResetVerificationPopUp;
using FootbalTycoon.UI.Game.Components.Windows.LanguageSelectionWindow;
using FootbalTycoon.UI.Game.Components.Windows.Stadium;
using FootbalTycoon.UI.Game.Components.Windows.Stadium.App.Core.Models.StadiumFacilities;
using FootbalTycoon.UI.Game.Components.Windows.TrophiesWindow;
using FootbalTycoon.UI.Game.Components.Windows.TrophyWindow;
using FootbalTycoon.UI.Game.Components.Windows.TutorialWindow;
using FootbalTycoon.UI.Game.Components.Windows.TutorialWindow.Types;
using FootbalTycoon.UI.Loading;
using SyroLio.Core;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using SyroLio.Facebook;
using SyroLio.InApp;
using SyroLio.Localisation;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.SettingsWindow
{
	public sealed class SettingsWindowController : PopUpWindowControllerWithModel<SettingsWindowModel>
	{
		/// <summary>
		/// Receives the version string in UpdatePopup, so "1.0.0" is shown as "v. 1.0.0".
		/// </summary>
		private const string kVersionFormat = "v. {0}";
		
		[SerializeField] private TMPro.TextMeshProUGUI _caption;
		[SerializeField] private TMPro.TextMeshProUGUI _resetLabel;
		[SerializeField] private TMPro.TextMeshProUGUI _musicLabel;
		[SerializeField] private TMPro.TextMeshProUGUI _soundLabel;
		[SerializeField] private TMPro.TextMeshProUGUI _notificationLabel;

		[SerializeField] private ExtendedButton _reset;

		[SerializeField] private ExtendedButton _facebookLogin;
		[SerializeField] private ExtendedButton _facebookLogout;
		[SerializeField] private Image _facebookProfileImage;
		[SerializeField] private GameObject _facebookIcon; 

		[SerializeField] private RemoveAdsButton _removeAds;
		[SerializeField] private RestorePurchasesButton _restorePurchases;
		
		[SerializeField] private SettingsToggle _musicToggle;
		[SerializeField] private SettingsToggle _soundEffectsToggle;
		[SerializeField] private SettingsToggle _notificationsToggle;
			
		[SerializeField] private TMPro.TextMeshProUGUI _version;
		[SerializeField] private InformationWindow _informationWindow;
		
		/// <summary>
		/// Kept in fields so OnReleaseResources can unsubscribe from Closed if this window is
		/// released while a child pop-up is still open.
		/// </summary>
		private PopUpWindowContainer _gameResetVerificationWindow;
		private PopUpWindowContainer _languageSelectionWindow;

		private InAppPurchaseCommand _purchaseCommand;

		protected override void OnReleaseResources()
		{
			_facebookLogin.PointerClick.RemoveListener(OnFacebookLoginButtonClicked);
			_facebookLogout.PointerClick.RemoveListener(OnFacebookLogoutButtonClicked);

			_reset.PointerClick.RemoveListener(OnResetClicked);
			_removeAds.Button.PointerClick.RemoveListener(OnRemoveAdsClicked);
			_restorePurchases.Button.PointerClick.RemoveListener(OnRestorePurchasesClicked);
			
			// Both child windows are created only after a click, so either field may still be null
			// here.
			if (_languageSelectionWindow != null)
			{
				_languageSelectionWindow.Closed -= OnLanguageSelectionWindowClosed;
			}

			if (_gameResetVerificationWindow != null)
			{
				_gameResetVerificationWindow.Closed -= OnGameResetVerificationWindowClosed;
			}

			MonoSingleton<NetworkController>.Instance.Succeeded -= NetworkController_OnSucceeded;


			base.OnReleaseResources();
		}

		protected override void OnClosed()
		{
			base.OnClosed();

			// Writes the settings under the GameSettings config name, the same file the toggle
			// handlers write to.
			PopUpWindowModel.Settings.Save(StorageType.Documents, UnityConfig<GameSettings, JSonSerializationPolicy>.GetName());
			// Toggle handlers are removed on close, while button listeners are removed only in
			// OnReleaseResources.
			_musicToggle.ValueChanged -= OnMusicToggled;
			_soundEffectsToggle.ValueChanged -= OnSoundEffectsToggled;
			_notificationsToggle.ValueChanged -= OnNotificationsToggled;
		}

		protected override void OnPopUpStart(object[] args)
		{
			base.OnPopUpStart(args);
			
			UpdatePopup();
			SetRemoveAdsPrice();
			
			// Initial states are assigned before the handlers are attached, so any ValueChanged
			// raised by these assignments plays no click sound and triggers no save.
			_musicToggle.IsToggled = PopUpWindowModel.Settings.MusicEnabled;
			_soundEffectsToggle.IsToggled = PopUpWindowModel.Settings.SoundEffectsEnabled;
			_notificationsToggle.IsToggled = PopUpWindowModel.Settings.NotificationsEnabled;
			
			_musicToggle.ValueChanged += OnMusicToggled;
			_soundEffectsToggle.ValueChanged += OnSoundEffectsToggled;
			_notificationsToggle.ValueChanged += OnNotificationsToggled;

			_facebookLogin.PointerClick.AddListener(OnFacebookLoginButtonClicked);
			_facebookLogout.PointerClick.AddListener(OnFacebookLogoutButtonClicked);

			_reset.PointerClick.AddListener(OnResetClicked);
			_removeAds.Button.PointerClick.AddListener(OnRemoveAdsClicked);
			_restorePurchases.Button.PointerClick.AddListener(OnRestorePurchasesClicked);
			
			MonoSingleton<NetworkController>.Instance.Succeeded += NetworkController_OnSucceeded;
		}

		protected override void OnPopUpWindowModelChanged(SettingsWindowModel model)
		{
			// Called when the model signals a change, for example after a purchase or restore
			// calls SetChanged; both buttons hide once the ads removal is owned.
			_removeAds.SetActive(!PopUpWindowModel.Settings.RemoveAdsPurchased);
			_restorePurchases.SetActive(!PopUpWindowModel.Settings.RemoveAdsPurchased);
		}

		private void SetRemoveAdsPrice()
		{
			// The cached price is refreshed only when the store is initialized; otherwise the
			// price cached earlier in InAppData is shown.
			if (MonoSingleton<InAppController>.Instance.IsInitialized())
			{
				UpdatedAppModel.Instance.InAppData.InAppCachedPrices[InAppProductType.RemoveAds] =
					MonoSingleton<InAppController>.Instance.GetLocalizedPriceString(InAppProductType.RemoveAds);
			}

			var priceStr = UpdatedAppModel.Instance.InAppData.InAppCachedPrices[InAppProductType.RemoveAds];
			// The price is inserted into the localized RemoveAds template.
			_removeAds.Text.text = string.Format(AppConfig.Texts.SettingsScreen.RemoveAds, priceStr);
		}
		
		private void OnRemoveAdsClicked()
		{
			// The blocker and activity indicator stay up until OnPurchaseSuccess or
			// OnPurchaseFault hides them.
			UIManager.ShowBlocker();
			Handheld.StartActivityIndicator();
			_purchaseCommand = MonoSingleton<InAppController>.Instance.MakePurchase(InAppProductType.RemoveAds);
			_purchaseCommand.AsyncToken.AddResponder(new Responder<StateCommand>(OnPurchaseSuccess, OnPurchaseFault));
		}

		private void OnPurchaseSuccess(StateCommand obj)
		{
			UIManager.HideBlocker();
			Handheld.StopActivityIndicator();
			// The flag is set in memory, SetChanged lets OnPopUpWindowModelChanged hide the
			// purchase buttons, and then the settings are saved.
			PopUpWindowModel.Settings.RemoveAdsPurchased = true;
			PopUpWindowModel.SetChanged();
			PopUpWindowModel.Settings.Save(StorageType.Documents);
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.PurchaseSellOperation);
		}

		private void OnPurchaseFault(StateCommand obj)
		{
			UIManager.HideBlocker();
			Handheld.StopActivityIndicator();
			// Only the three failure reasons listed below show the no-connection message; any
			// other reason closes the blocker with no message.
			var result = (obj as FootbalTycoon.Components.UnityInApp.UnityInAppPurchaseCommand).Result.FailReason;
			if ("ProductUnavailable" == result || "Unknown" == result || "PurchaseFailureReason.PurchasingUnavailable" == result)
			{
				_informationWindow.SetActive(AppConfig.Texts.Shop.NoConnectionWindowText);
			}
		}

		private void OnLanguageSelectionClicked()
		{
			// The user's time stays frozen while the language window is open;
			// OnLanguageSelectionWindowClosed unfreezes it.
			MonoSingleton<AppController>.Instance.Model.User.TimeFrozen = true;
			_languageSelectionWindow = MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<SettingsLanguageSelectionWindowController>(
				MonoSingleton<LocalisationController>.Instance.LocalisationData);
			_languageSelectionWindow.Closed += OnLanguageSelectionWindowClosed;
		}

		/// <summary>
		/// Each toggle handler saves at once, so a changed setting is kept even if the window never
		/// reaches OnClosed.
		/// </summary>
		private void OnMusicToggled(bool isEnabled)
		{
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);

			PopUpWindowModel.Settings.SetMusicActive(isEnabled);
			PopUpWindowModel.Settings.Save(StorageType.Documents, UnityConfig<GameSettings, JSonSerializationPolicy>.GetName());
		}

		private void OnSoundEffectsToggled(bool isEnabled)
		{
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);

			PopUpWindowModel.Settings.SetEffectsActive(isEnabled);
			PopUpWindowModel.Settings.Save(StorageType.Documents, UnityConfig<GameSettings, JSonSerializationPolicy>.GetName());
		}

		private void OnNotificationsToggled(bool isEnabled)
		{
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);

			PopUpWindowModel.Settings.NotificationsEnabled = isEnabled;
			PopUpWindowModel.Settings.Save(StorageType.Documents, UnityConfig<GameSettings, JSonSerializationPolicy>.GetName());
		}

		private void OnTrophiesClicked()
		{
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
		}

		private void OnResetClicked()
		{
			// The listener is removed so repeated taps cannot open several verification pop-ups.
			// It is restored only if the reset is declined.
			_reset.PointerClick.RemoveListener(OnResetClicked);

			_gameResetVerificationWindow =
				MonoSingleton<PopUpController>.Instance.CreatePopUp<GameResetVerificationPopUpWindowController>();
			_gameResetVerificationWindow.Closed += OnGameResetVerificationWindowClosed;
		}
		
		private void OnRestorePurchasesClicked()
		{
			// The listener is detached while the restore command runs, and both result handlers
			// attach it again.
			_restorePurchases.Button.PointerClick.RemoveListener(OnRestorePurchasesClicked);
			UIManager.ShowBlocker();
			Handheld.StartActivityIndicator();
			MonoCommand.Execute<RestorePurchasesCommand>()
				.AsyncToken.AddResponder(
				new Responder<StateCommand>(OnRestorePurchasesSuccess, OnRestorePurchasesFault));
		}

		private void OnRestorePurchasesSuccess(StateCommand command)
		{
			_restorePurchases.Button.PointerClick.AddListener(OnRestorePurchasesClicked);
			
			// SetChanged reruns OnPopUpWindowModelChanged, so the purchase buttons hide if the
			// restore set RemoveAdsPurchased.
			PopUpWindowModel.SetChanged();
			UIManager.HideBlocker();
			Handheld.StopActivityIndicator();
		}
		
		private void OnRestorePurchasesFault(StateCommand command)
		{
			var result = (command as RestorePurchasesCommand).Result;
			
			_restorePurchases.Button.PointerClick.AddListener(OnRestorePurchasesClicked);
			
			// NoConnection shows the no-connection text, and any other result shows the
			// purchase-unavailable text.
			var informationString = result == RestorePurchasesResult.NoConnection
				? AppConfig.Texts.Shop.NoConnectionWindowText
				: AppConfig.Texts.Shop.PurchaseUnavailable;
			
			_informationWindow.SetActive(informationString);
			UIManager.HideBlocker();
			Handheld.StopActivityIndicator();
		}

		private void OnGameResetVerificationWindowClosed(PopUpWindowController window)
		{
			window.Closed -= OnGameResetVerificationWindowClosed;

			// Result true means the player confirmed the reset. Otherwise only the reset listener
			// is restored.
			if ((window as GameResetVerificationPopUpWindowController).Result)
			{
				MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
				
				MonoSingleton<MainSingletonController>.Instance.Model = null;

				// The old model is captured before it is replaced so that selected parts can be
				// carried into the fresh model below.
				var oldModel = UpdatedAppModel.Instance;
				MonoSingleton<AppController>.Instance.Model = new UpdatedAppModel();

				// Each saved game file is deleted from Documents by its config name, including the
				// settings file.
				UnityConfig<UserProfile, JSonSerializationPolicy>.Delete(StorageType.Documents,
					UnityConfig<UserProfile, JSonSerializationPolicy>.GetName());

				UnityConfig<StadiumFacilities, JSonSerializationPolicy>.Delete(StorageType.Documents,
					UnityConfig<StadiumFacilities, JSonSerializationPolicy>.GetName());

				UnityConfig<UserChampionships, JSonSerializationPolicy>.Delete(StorageType.Documents,
					UnityConfig<UserChampionships, JSonSerializationPolicy>.GetName());

				UnityConfig<UserSponsors, JSonSerializationPolicy>.Delete(StorageType.Documents,
					UnityConfig<UserSponsors, JSonSerializationPolicy>.GetName());

				UnityConfig<UserNews, JSonSerializationPolicy>.Delete(StorageType.Documents,
					UnityConfig<UserNews, JSonSerializationPolicy>.GetName());

				UnityConfig<Team, JSonSerializationPolicy>.Delete(StorageType.Documents,
					UnityConfig<Team, JSonSerializationPolicy>.GetName());

				UnityConfig<Fans, JSonSerializationPolicy>.Delete(StorageType.Documents,
					UnityConfig<Fans, JSonSerializationPolicy>.GetName());

				UnityConfig<UserTrophies, JSonSerializationPolicy>.Delete(StorageType.Documents,
					UnityConfig<UserTrophies, JSonSerializationPolicy>.GetName());

				UnityConfig<GameSettings, JSonSerializationPolicy>.Delete(StorageType.Documents,
					UnityConfig<GameSettings, JSonSerializationPolicy>.GetName());
					
				UnityConfig<UserOffers, JSonSerializationPolicy>.Delete(StorageType.Documents,
					UnityConfig<UserOffers, JSonSerializationPolicy>.GetName());
				
				UnityConfig<UserLoans, JSonSerializationPolicy>.Delete(StorageType.Documents,
					UnityConfig<UserLoans, JSonSerializationPolicy>.GetName());

				UnityConfig<UserInvestments, JSonSerializationPolicy>.Delete(StorageType.Documents,
					UnityConfig<UserInvestments, JSonSerializationPolicy>.GetName());
					
				UnityConfig<UserTransferMarket, JSonSerializationPolicy>.Delete(StorageType.Documents,
					UnityConfig<UserTransferMarket, JSonSerializationPolicy>.GetName());

				// Review data, in-app data, Flurry data and settings are copied from the old
				// model, so purchases and preferences survive the reset while game progress does
				// not.
				MonoSingleton<AppController>.Instance.Model.AppReviewData = oldModel.AppReviewData;
				MonoSingleton<AppController>.Instance.Model.InAppData = oldModel.InAppData;
				MonoSingleton<AppController>.Instance.Model.Flurry = oldModel.Flurry;
				MonoSingleton<AppController>.Instance.Model.Settings = oldModel.Settings;

				// After closing, the loading scene is loaded so the game starts again from the new
				// empty model.
				Close();
				UIManager.Load(typeof(LoadingScreenSceneController));
			}
			else
			{
				_reset.PointerClick.AddListener(OnResetClicked);
			}
		}

		private void OnLanguageSelectionWindowClosed(PopUpWindowController window)
		{
			MonoSingleton<AppController>.Instance.Model.User.TimeFrozen = false;
			window.Closed -= OnLanguageSelectionWindowClosed;
		}

		private void OnFacebookLogoutButtonClicked()
		{
			// Opens a confirmation pop-up with the logout texts, and its result is handled when it
			// closes.
			MonoSingleton<PopUpController>.Instance.CreatePopUp<CustomConfirmationPopUpWindowController>(
				AppConfig.Texts.SettingsScreen.FacebookLogoutWindowCaption,
				AppConfig.Texts.SettingsScreen.FacebookLogoutWindowText,
				AppConfig.Texts.SettingsScreen.FacebookLogoutWindowYesButton,
				AppConfig.Texts.SettingsScreen.FacebookLogoutWindowNoButton
			).Closed += ConfirmationPopUpWindowController_OnClosed;
		}

		private void ConfirmationPopUpWindowController_OnClosed(PopUpWindowController controller)
		{
			controller.Closed -= ConfirmationPopUpWindowController_OnClosed;

			// The handler returns early if the closed controller is not a
			// ConfirmationPopUpWindowController.
			var logoutPopUp = controller as ConfirmationPopUpWindowController;
			if (logoutPopUp == null)
			{
				return;
			}

			if (logoutPopUp.Result)
			{
			}
			else
			{
				// Logout is called only when Result is false.
				MonoSingleton<NetworkController>.Instance.Logout();
			}
		}

		private void NetworkController_OnSucceeded()
		{
			// Refreshes the pop-up after a successful network operation, so the login and logout
			// buttons and the profile picture reflect the new state.
			UpdatePopup();
		}

		private void OnFacebookLoginButtonClicked()
		{
			MonoSingleton<NetworkController>.Instance.Login();
		}
		
		private void UpdatePopup()
		{
			_caption.text = AppConfig.Texts.SettingsScreen.Caption;
			_resetLabel.text = AppConfig.Texts.SettingsScreen.ResetButton;
			_musicLabel.text = AppConfig.Texts.SettingsScreen.MusicToggle;
			_soundLabel.text = AppConfig.Texts.SettingsScreen.SoundEffectsToggle;
			_notificationLabel.text = AppConfig.Texts.SettingsScreen.NotificationsToggle;
			_restorePurchases.Text.text = AppConfig.Texts.SettingsScreen.RestorePurchasesButton;
			_version.text = string.Format(kVersionFormat, "1.0.0");

			// Exactly one of the login and logout buttons is visible, chosen by
			// FacebookService.IsLoggedIn.
			_facebookLogin.gameObject.SetActive(!MonoSingleton<FacebookService>.Instance.IsLoggedIn);
			_facebookLogout.gameObject.SetActive(MonoSingleton<FacebookService>.Instance.IsLoggedIn);
			
			// The profile image is shown only when the user has a profile texture, and a sprite is
			// built from it each time.
			if (UpdatedAppModel.Instance.User.profileTexture != null)
			{
				_facebookProfileImage.gameObject.SetActive(true);
				_facebookProfileImage.sprite = Sprite.Create(UpdatedAppModel.Instance.User.profileTexture, new Rect(0, 0, 50, 50), Vector2.zero);
				_facebookProfileImage.SetNativeSize();
			}
			else
			{
				_facebookProfileImage.gameObject.SetActive(false);
			}
		}
	}
}
