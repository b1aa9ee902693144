/*
 * Drives the in-game top panel: it shows the game clock, the funds and a countdown to the next
 * match from the bound user profile, and it routes the shop, luxury, news and home/settings
 * buttons to the shared pop-up controller. Button and pop-up event listeners are added in OnStart
 * and removed in OnReleaseResources, so the two lists must stay paired. The home/settings button
 * shows the settings icon when no pop-up window is open and the home icon otherwise. That icon is
 * refreshed at start, after its own click and on every pop-up shown or closed event. The shop,
 * luxury and news buttons do nothing when their window is already the last active one; otherwise
 * they close all windows and open their own as an overlay.
 */
using UnityEngine;
using UnityEngine.UI;
using SyroLio.UI;
using TMPro;
using FootbalTycoon.Components;
using FootbalTycoon.UI.Components;
using FootbalTycoon.Services;
using FootbalTycoon.Domain;
using FootbalTycoon.UI.Game.Components.Windows.SettingsWindow;
using FootbalTycoon.UI.Game.Components.Windows.NewsWindow;
using FootbalTycoon.UI.Game.Components.Windows.ShopWindow;
using FootbalTycoon.UI.Game.Components.Windows.LuxuryWindow;
using System.Linq;
using SyroLio.Core;
using SyroLio.Data;

namespace FootbalTycoon.UI.Game.Components.UniversalTopPanel
{
  public sealed class UniversalTopPanelController : MGComponentWithModel<UserProfile>
  {
    [SerializeField]
    private ExtendedButton _shopButtonTop;
    [SerializeField]
    private ExtendedButton _shopButton;
    [SerializeField]
    private ExtendedButton _newsButton;
    [SerializeField]
    private ExtendedButton _homeSettingsButton;
    [SerializeField]
    private ExtendedButton _luxuryButton;
    [SerializeField]
    private TextMeshProUGUI _currentTime;
    [SerializeField]
    private TextMeshProUGUI _balanceLabel;
    [SerializeField]
    private TextMeshProUGUI _nextMatchTime;
    [SerializeField]
    private Image _homeSettingsButtonImage;
    [SerializeField]
    private Sprite _settingsIcon;
    [SerializeField]
    private Sprite _homeIcon;
    [SerializeField]
    private NewsCountIndicator _newsCountIndicator;

    protected override void OnStart()
    {
      base.OnStart();

      this._shopButtonTop.PointerClick.AddListener(this.OnShopButtonClicked);
      this._shopButton.PointerClick.AddListener(this.OnShopButtonClicked);
      this._luxuryButton.PointerClick.AddListener(this.OnLuxuryClicked);
      this._homeSettingsButton.PointerClick.AddListener(this.OnHomeSettingsButtonClicked);
      this._newsButton.PointerClick.AddListener(this.OnNewsButtonClicked);
      MonoSingleton<PopUpController>.Instance.PopUpClosed += this.OnPopUpsUpdated;
      MonoSingleton<PopUpController>.Instance.PopUpShown += this.OnPopUpsUpdated;
      // The pop-up events only report later changes, so the icon is set once here to match
      // whatever windows are already open.
      this._homeSettingsButtonImage.sprite = !MonoSingleton<PopUpController>.Instance.AnyActiveWindows() ? this._settingsIcon : this._homeIcon;
    }

    protected override void OnReleaseResources()
    {
      base.OnReleaseResources();
      this._shopButtonTop.PointerClick.RemoveListener(this.OnShopButtonClicked);
      this._shopButton.PointerClick.RemoveListener(this.OnShopButtonClicked);
      this._luxuryButton.PointerClick.RemoveListener(this.OnLuxuryClicked);
      this._homeSettingsButton.PointerClick.RemoveListener(this.OnHomeSettingsButtonClicked);
      this._newsButton.PointerClick.RemoveListener(this.OnNewsButtonClicked);
      MonoSingleton<PopUpController>.Instance.PopUpClosed -= this.OnPopUpsUpdated;
      MonoSingleton<PopUpController>.Instance.PopUpShown -= this.OnPopUpsUpdated;
    }

    protected override void OnApplyModel(UserProfile model)
    {
      base.OnApplyModel(model);
      if (model == null)
        return;
    }

    protected override void OnModelChanged(UserProfile model)
    {
      // Once the championship is finished the labels keep their last values and nothing below
      // runs.
      if (UpdatedAppModel.Instance.Championships.Championship.IsFinished)
        return;
      // The custom format writes the day, month and year with the culture's date separator, then
      // the hour on a 12-hour clock without a leading zero and the AM/PM designator, so hour 15
      // shows as 3PM.
      this._currentTime.text = string.Format("{0}", model.CurrentGameTime.ToString("dd/MM/yyyy htt"));
      this._balanceLabel.text = string.Format(AppConfig.Texts.FundsFormat, UIService.FormatNumberWithThousandSeparator(model.Money));
      // The opponent name is cached on the model: when it is empty it is looked up from the
      // championship's next match for the user's team and stored back through the assignment
      // inside the conditional. Later updates reuse the stored name until something else clears
      // it.
      string opponentName = string.IsNullOrEmpty(model.NextMatchOpponentName) ? (model.NextMatchOpponentName = UpdatedAppModel.Instance.Championships.Championship.GetNextMatch(UpdatedAppModel.Instance.Team).GetOpponent(UpdatedAppModel.Instance.Team).Name) : model.NextMatchOpponentName;
      this._nextMatchTime.text = string.Format(AppConfig.Texts.TopPanel.MatchAgainstFormat, opponentName, UIService.GetNextDateFormattedTime(model.TimeTillNextMatch));
    }

    private void OnShopButtonClicked()
    {
      MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick, false);

      if (MonoSingleton<PopUpController>.Instance.AnyActiveWindows())
      {
        // Only the last entry of ActiveWindows is checked. If its pop-up is null the click is
        // ignored. If it is already a shop window nothing happens, so the button does not toggle
        // the shop closed.
        PopUpWindowController popUp = MonoSingleton<PopUpController>.Instance.ActiveWindows.Last().PopUp;
        if (popUp == null)
          return;
        if (popUp.GetType() != typeof (ShopWindowController))
        {
          MonoSingleton<PopUpController>.Instance.CloseAllWindows();
          MonoSingleton<PopUpController>.Instance.CreateOverlayWindow<ShopWindowController>();
        }
      }
      else
        MonoSingleton<PopUpController>.Instance.CreateOverlayWindow<ShopWindowController>();
    }

    private void OnLuxuryClicked()
    {
      MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick, false);

      if (MonoSingleton<PopUpController>.Instance.AnyActiveWindows())
      {
        PopUpWindowController popUp = MonoSingleton<PopUpController>.Instance.ActiveWindows.Last().PopUp;
        if (popUp == null)
          return;
        if (popUp.GetType() != typeof (LuxuryWindowController))
        {
          MonoSingleton<PopUpController>.Instance.CloseAllWindows();
          // The luxury window's model is built from this panel's own UserProfile rather than from
          // the app model.
          MonoSingleton<PopUpController>.Instance.CreateOverlayWindowWithModel<LuxuryWindowController>(LuxuryWindowModel.CreateLuxuryWindowModel(this.Model));
        }
      }
      else
        MonoSingleton<PopUpController>.Instance.CreateOverlayWindowWithModel<LuxuryWindowController>(LuxuryWindowModel.CreateLuxuryWindowModel(this.Model));
    }

    private void OnHomeSettingsButtonClicked()
    {
      MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick, false);
      // This button toggles. With any window open it closes them all and acts as home; with none
      // open it opens settings for the app-wide settings.
      if (MonoSingleton<PopUpController>.Instance.AnyActiveWindows())
        MonoSingleton<PopUpController>.Instance.CloseAllWindows();
      else
        MonoSingleton<PopUpController>.Instance.CreateOverlayWindowWithModel<SettingsWindowController>(SettingsWindowModel.CreateSettingsWindowModel(UpdatedAppModel.Instance.Settings));
      // The icon is updated straight away instead of waiting for the pop-up events.
      this._homeSettingsButtonImage.sprite = !MonoSingleton<PopUpController>.Instance.AnyActiveWindows() ? this._settingsIcon : this._homeIcon;
    }

    private void OnNewsButtonClicked()
    {
      MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick, false);
      // Unread news is cleared, saved and flagged as changed before any window check. This happens
      // even when the news window is already on top and no new window opens.
      MonoSingleton<AppController>.Instance.Model.UserNews.UnreadNews.Clear();
      MonoSingleton<AppController>.Instance.Model.UserNews.Save(StorageType.Documents);
      MonoSingleton<AppController>.Instance.Model.UserNews.SetChanged();
      if (MonoSingleton<PopUpController>.Instance.AnyActiveWindows())
      {
        PopUpWindowController popUp = MonoSingleton<PopUpController>.Instance.ActiveWindows.Last().PopUp;
        if (popUp == null)
          return;
        if (popUp.GetType() != typeof (NewsWindowController))
        {
          MonoSingleton<PopUpController>.Instance.CloseAllWindows();
          MonoSingleton<PopUpController>.Instance.CreateOverlayWindowWithModel<NewsWindowController>(MonoSingleton<AppController>.Instance.Model.UserNews);
        }
      }
      else
        MonoSingleton<PopUpController>.Instance.CreateOverlayWindowWithModel<NewsWindowController>(MonoSingleton<AppController>.Instance.Model.UserNews);
    }

    /// <summary>
    /// The window argument is ignored; the icon is recomputed from whether any window is still
    /// active.
    /// </summary>
    private void OnPopUpsUpdated(PopUpWindowController window) => this._homeSettingsButtonImage.sprite = !MonoSingleton<PopUpController>.Instance.AnyActiveWindows() ? this._settingsIcon : this._homeIcon;
  }
}
