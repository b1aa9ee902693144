/*
 * Runs the club's money screen from a FundsWindowModel. The screen has a season summary, a tap
 * fundraiser, loans, rewarded-video offers and investments in every InvestmentCompany. OnStart
 * sets the fixed texts and subscribes the buttons, keeping each indexed lambda so that
 * OnReleaseResources can unsubscribe it. While the window is open, a one-second scheduled update
 * marks the model changed, which redraws every section from it. Handlers change money through
 * UserService, save what they touch and then mark the model changed. An offer's reward waits for
 * the AdMob video events, with _watchedOffer holding the offer in between.
 */
using System;
using System.Collections.Generic;
using FootbalTycoon.Components.Flurry;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using SyroLio.Ad.AdMob;
using SyroLio.Core;
using SyroLio.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.FundsWindow
{
    /// <summary>
    /// The club's money: the season's income and expenses, a fundraiser paying for every tap,
    /// loans to take and pay off, video offers paying after an ad, and investments to buy and
    /// sell while their value moves with game time. Refreshed every second.
    /// </summary>
    public sealed class FundsWindowController : PopUpWindowControllerWithModel<FundsWindowModel>
    {
        /// <summary>
        /// The repeat period, in seconds, of the scheduled update started in OnPopUpStart. Each
        /// tick redraws the whole window.
        /// </summary>
        private const float kRefreshInterval = 1f;

        #region Fields

        [SerializeField] private ExtendedButton _backButton;
        [SerializeField] private TextMeshProUGUI _backButtonText;

        [SerializeField] private TextMeshProUGUI _sponsorsIncome;
        [SerializeField] private TextMeshProUGUI _fansIncome;
        [SerializeField] private TextMeshProUGUI _wages;
        [SerializeField] private TextMeshProUGUI _loanFee;
        [SerializeField] private TextMeshProUGUI _unexpectedExpenses;
        [SerializeField] private TextMeshProUGUI _balance;

        [SerializeField] private TextMeshProUGUI _moneyCaption;
        [SerializeField] private TextMeshProUGUI _money;
        [SerializeField] private TextMeshProUGUI _eventCaption;
        [SerializeField] private TextMeshProUGUI _eventHint;
        [SerializeField] private TextMeshProUGUI _donorBonusCaption;
        [SerializeField] private TextMeshProUGUI _donorBonus;
        [SerializeField] private TextMeshProUGUI _fundsPerTap;
        [SerializeField] private ExtendedButton _fundraiserButton;

        /// <summary>
        /// The loan arrays are parallel: button i goes with amount, interest and payment label i,
        /// so the label arrays must be at least as long as _loanButtons.
        /// </summary>
        [SerializeField] private ExtendedButton[] _loanButtons;
        [SerializeField] private TextMeshProUGUI[] _loanAmounts;
        [SerializeField] private TextMeshProUGUI[] _loanInterests;
        [SerializeField] private TextMeshProUGUI[] _loanPayments;
        [SerializeField] private GameObject _activeLoan;
        [SerializeField] private TextMeshProUGUI _activeLoanDebt;
        [SerializeField] private TextMeshProUGUI _activeLoanPayment;
        [SerializeField] private TextMeshProUGUI _activeLoanGames;
        [SerializeField] private ExtendedButton _payLoanButton;

        /// <summary>
        /// _offerRewards[i] labels _offerButtons[i] and must be at least as long.
        /// </summary>
        [SerializeField] private ExtendedButton[] _offerButtons;
        [SerializeField] private TextMeshProUGUI[] _offerRewards;

        /// <summary>
        /// The four investment arrays are parallel, and row i stands for _companies[i].
        /// UpdateInvestments loops over _investmentNames, so the other three must be at least that
        /// long.
        /// </summary>
        [SerializeField] private TextMeshProUGUI[] _investmentNames;
        [SerializeField] private TextMeshProUGUI[] _investmentValues;
        [SerializeField] private ExtendedButton[] _buyInvestmentButtons;
        [SerializeField] private ExtendedButton[] _sellInvestmentButtons;
        [SerializeField] private Slider _investmentAmountSlider;
        [SerializeField] private TextMeshProUGUI _investmentAmount;

        /// <summary>
        /// Keeps every indexed lambda paired with its button, because RemoveListener needs the same
        /// delegate instance that was added, and a newly written lambda would not match it.
        /// </summary>
        private readonly List<KeyValuePair<ExtendedButton, Action>> _indexedListeners = new List<KeyValuePair<ExtendedButton, Action>>();
        /// <summary>
        /// Fixes the company order once from the enum values. Every row and every buy or sell index
        /// is a position in this list.
        /// </summary>
        private readonly List<InvestmentCompany> _companies = EnumUtils.GetValues<InvestmentCompany>();
        /// <summary>
        /// The offer whose video is being shown. While it is set, offer taps are ignored. It is
        /// cleared on reward, close, click or load failure.
        /// </summary>
        private Offer _watchedOffer;

        #endregion

        protected override void OnStart()
        {
            base.OnStart();

            _backButtonText.text = AppConfig.Texts.TeamScreen.BackButton;
            _moneyCaption.text = AppConfig.Texts.FundraiserScreen.MoneyCaption;
            _eventCaption.text = AppConfig.Texts.FundraiserScreen.EventCaption;
            _eventHint.text = AppConfig.Texts.FundraiserScreen.EventHint;
            _donorBonusCaption.text = AppConfig.Texts.FundraiserScreen.DonorBonusCaption;

            _backButton.PointerClick.AddListener(OnBackButtonClicked);
            _fundraiserButton.PointerClick.AddListener(OnFundraiserButtonClicked);
            _payLoanButton.PointerClick.AddListener(OnPayLoanButtonClicked);
            _investmentAmountSlider.onValueChanged.AddListener(OnInvestmentAmountChanged);
            AddIndexedListeners(_loanButtons, OnLoanButtonClicked);
            AddIndexedListeners(_offerButtons, OnOfferButtonClicked);
            AddIndexedListeners(_buyInvestmentButtons, OnBuyInvestmentButtonClicked);
            AddIndexedListeners(_sellInvestmentButtons, OnSellInvestmentButtonClicked);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            _backButton.PointerClick.RemoveListener(OnBackButtonClicked);
            _fundraiserButton.PointerClick.RemoveListener(OnFundraiserButtonClicked);
            _payLoanButton.PointerClick.RemoveListener(OnPayLoanButtonClicked);
            _investmentAmountSlider.onValueChanged.RemoveListener(OnInvestmentAmountChanged);
            foreach (var listener in _indexedListeners)
            {
                listener.Key.PointerClick.RemoveListener(listener.Value);
            }
            // Cleared after unsubscribing, so the list never holds delegates that are no longer
            // attached.
            _indexedListeners.Clear();

            // Also drops any video handlers, in case the window is released while an offer's ad is
            // still pending.
            UnsubscribeFromVideo();
        }

        protected override void OnPopUpStart(object[] args)
        {
            base.OnPopUpStart(args);

            // Starts loading a rewarded video early, so an offer tap can usually show one at once.
            MonoSingleton<AdMobController>.Instance.LoadRewardedVideo();
            ScheduleUpdate(kRefreshInterval, true);
        }

        protected override void OnClosed()
        {
            base.OnClosed();

            UnscheduleUpdate();
            // The user is saved on close because fundraiser taps add money without saving.
            PopUpWindowModel.User.Save();
        }

        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();

            // Ticks can arrive while no model is set. In that case nothing is redrawn.
            if (PopUpWindowModel != null)
            {
                PopUpWindowModel.SetChanged();
            }
        }

        protected override void OnPopUpWindowModelChanged(FundsWindowModel model)
        {
            _sponsorsIncome.text = FormatFunds(model.SponsorsIncome);
            _fansIncome.text = FormatFunds(model.FansIncome);
            _wages.text = FormatFunds(model.Wages);
            _loanFee.text = FormatFunds(model.LoanFee);
            _unexpectedExpenses.text = FormatFunds(model.UnexpectedExpenses);
            _balance.text = FormatFunds(model.Balance);
            // A balance of exactly zero still counts as positive and takes the positive colour.
            _balance.color = model.Balance >= 0
                ? AppConfig.Colors.PositiveSatisfactionColor
                : AppConfig.Colors.NegativeSatisfactionColor;

            _money.text = FormatFunds(model.User.Money);
            _fundsPerTap.text = FormatFunds(model.FundsPerTap);
            // The bonus label is hidden unless TapBonus is above zero.
            _donorBonus.gameObject.SetActive(model.TapBonus > 0);
            _donorBonus.text = string.Format(AppConfig.Texts.FundraiserScreen.DonorBonusGrantedFormat,
                string.Format(AppConfig.Texts.FundsFormat, model.TapBonus));

            UpdateLoans(model.Loans);
            UpdateOffers(model);
            UpdateInvestments(model);
        }

        private void UpdateLoans(UserLoans loans)
        {
            // Buttons past the number of available loans are hidden. For example, 3 buttons with 2
            // loans hide the third button.
            for (int i = 0; i < _loanButtons.Length; i++)
            {
                var isShown = i < loans.AvailableLoans.Count;
                _loanButtons[i].gameObject.SetActive(isShown);
                if (!isShown)
                {
                    continue;
                }

                // Only one loan runs at a time.
                _loanButtons[i].interactable = loans.ActiveLoan == null;
                _loanAmounts[i].text = FormatFunds(loans.AvailableLoans[i].Amount);
                _loanInterests[i].text = string.Format(AppConfig.Texts.PercentageFormat, loans.AvailableLoans[i].InterestPercent);
                _loanPayments[i].text = FormatFunds(loans.AvailableLoans[i].Payment);
            }

            // The active-loan panel and the pay button appear together and only while a loan is
            // active.
            _activeLoan.SetActive(loans.ActiveLoan != null);
            _payLoanButton.gameObject.SetActive(loans.ActiveLoan != null);
            if (loans.ActiveLoan != null)
            {
                _activeLoanDebt.text = FormatFunds(loans.ActiveLoan.DebtAmount);
                _activeLoanPayment.text = FormatFunds(loans.ActiveLoan.Payment);
                _activeLoanGames.text = loans.ActiveLoan.GamesTillPayment.ToString();
            }
        }

        private void UpdateOffers(FundsWindowModel model)
        {
            for (int i = 0; i < _offerButtons.Length; i++)
            {
                var isShown = i < model.Offers.ActiveOffers.Count;
                _offerButtons[i].gameObject.SetActive(isShown);
                if (isShown)
                {
                    _offerRewards[i].text = FormatFunds(model.GetOfferReward(model.Offers.ActiveOffers[i]));
                }
            }
        }

        private void UpdateInvestments(FundsWindowModel model)
        {
            // A row past the company count has all four of its controls hidden.
            for (int i = 0; i < _investmentNames.Length; i++)
            {
                var isShown = i < _companies.Count;
                _investmentNames[i].gameObject.SetActive(isShown);
                _investmentValues[i].gameObject.SetActive(isShown);
                _buyInvestmentButtons[i].gameObject.SetActive(isShown);
                _sellInvestmentButtons[i].gameObject.SetActive(isShown);
                if (!isShown)
                {
                    continue;
                }

                long value;
                // When the company has no entry, TryGetValue leaves value at 0. The row then shows
                // 0, and its sell button is disabled.
                model.Investments.Investments.TryGetValue(_companies[i], out value);
                _investmentNames[i].text = _companies[i].GetCompanyName();
                _investmentValues[i].text = FormatFunds(value);
                _sellInvestmentButtons[i].interactable = value > 0;
            }

            _investmentAmountSlider.minValue = 0;
            // The slider's range follows the current money on each refresh. Negative money gives a
            // maximum of 0, so the maximum is never below the minimum.
            _investmentAmountSlider.maxValue = Math.Max(0, model.User.Money);
            // The slider's float value is truncated to whole funds, matching the amount the buy
            // handler takes.
            _investmentAmount.text = FormatFunds((long) _investmentAmountSlider.value);
        }

        private static string FormatFunds(long amount)
        {
            return string.Format(AppConfig.Texts.FundsFormat, UIService.FormatNumberWithThousandSeparator(amount));
        }

        /// <summary>
        /// Copies i into index, so each lambda captures its own number. With three buttons, the
        /// handlers get 0, 1 and 2. Capturing i directly would hand every lambda the final loop
        /// value.
        /// </summary>
        private void AddIndexedListeners(ExtendedButton[] buttons, Action<int> handler)
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                var index = i;
                Action listener = () => handler(index);
                buttons[i].PointerClick.AddListener(listener);
                _indexedListeners.Add(new KeyValuePair<ExtendedButton, Action>(buttons[i], listener));
            }
        }

        private void UnsubscribeFromVideo()
        {
            // Removing a handler that was never added does nothing to a C# event, so this is safe
            // to call in every state.
            var adMob = MonoSingleton<AdMobController>.Instance;
            adMob.RewardVideoAdLoaded -= OnRewardVideoAdLoaded;
            adMob.RewardVideoAdRewarded -= OnRewardVideoAdRewarded;
            adMob.RewardVideoAdClosed -= OnRewardVideoAdClosed;
            adMob.RewardVideoAdClicked -= OnRewardVideoAdClicked;
            adMob.RewardVideoAdFailedToLoad -= OnRewardVideoAdFailedToLoad;
        }

        #region Handlers

        private void OnBackButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            Close();
        }

        /// <summary>
        /// Every tap adds its money at once and counts as the fundraiser having been used.
        /// </summary>
        private void OnFundraiserButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);

            // The fundraiser time is set to the current game time on every tap, not only on the
            // first.
            PopUpWindowModel.User.LastFundraiserTime = PopUpWindowModel.User.CurrentGameTime;
            UserService.AddMoney(PopUpWindowModel.FundsPerTap);
            // Marks the model changed right away, so the new money shows without waiting for the
            // next tick.
            PopUpWindowModel.SetChanged();
        }

        /// <summary>
        /// The loan's amount is paid out at once; its payments are taken after each match.
        /// </summary>
        private void OnLoanButtonClicked(int index)
        {
            var loans = PopUpWindowModel.Loans;
            // Ignores a tap while a loan is already running and ignores an index past the list.
            // Such taps play no sound.
            if (loans.ActiveLoan != null || index >= loans.AvailableLoans.Count)
            {
                return;
            }

            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);

            // The chosen available loan object itself becomes the active loan.
            loans.ActiveLoan = loans.AvailableLoans[index];
            UserService.AddMoney(loans.ActiveLoan.Amount);
            // Both the loans and the user are saved, because the payout changed the user's money.
            loans.Save();
            PopUpWindowModel.User.Save();
            PopUpWindowModel.SetChanged();
        }

        /// <summary>
        /// Paying off early charges the whole debt still left.
        /// </summary>
        private void OnPayLoanButtonClicked()
        {
            // The sound plays before the check, so a tap with no active loan still clicks.
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);

            var loans = PopUpWindowModel.Loans;
            if (loans.ActiveLoan == null)
            {
                return;
            }

            loans.PayLoan(true);
            loans.Save();
            PopUpWindowModel.User.Save();
            PopUpWindowModel.SetChanged();
        }

        private void OnOfferButtonClicked(int index)
        {
            // Only one offer video runs at a time. Taps during one are ignored.
            if (_watchedOffer != null || index >= PopUpWindowModel.Offers.ActiveOffers.Count)
            {
                return;
            }

            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);

            _watchedOffer = PopUpWindowModel.Offers.ActiveOffers[index];
            var adMob = MonoSingleton<AdMobController>.Instance;
            // The handlers are attached before showing, so no video event is missed.
            adMob.RewardVideoAdRewarded += OnRewardVideoAdRewarded;
            adMob.RewardVideoAdClosed += OnRewardVideoAdClosed;
            adMob.RewardVideoAdClicked += OnRewardVideoAdClicked;
            adMob.RewardVideoAdFailedToLoad += OnRewardVideoAdFailedToLoad;

            if (adMob.IsRewardedVideoAdLoaded())
            {
                adMob.ShowRewardedVideo();
            }
            else
            {
                // The loaded handler is attached only when a load is needed, and it shows the
                // video once loading finishes.
                adMob.RewardVideoAdLoaded += OnRewardVideoAdLoaded;
                adMob.LoadRewardedVideo();
            }
        }

        private void OnRewardVideoAdLoaded()
        {
            // Detaches itself first, so a later load doesn't show the video again.
            MonoSingleton<AdMobController>.Instance.RewardVideoAdLoaded -= OnRewardVideoAdLoaded;
            MonoSingleton<AdMobController>.Instance.ShowRewardedVideo();
        }

        /// <summary>
        /// A watched offer pays its reward once and leaves the list.
        /// </summary>
        private void OnRewardVideoAdRewarded()
        {
            // With no offer pending, a reward event pays nothing.
            if (_watchedOffer == null)
            {
                return;
            }

            UserService.AddMoney(PopUpWindowModel.GetOfferReward(_watchedOffer));
            // The offer is removed from the list, so it can't be watched twice.
            PopUpWindowModel.Offers.ActiveOffers.Remove(_watchedOffer);
            PopUpWindowModel.Offers.Save();
            PopUpWindowModel.User.Save();
            // Cleared after paying, so a repeated reward event can't pay the same offer again.
            _watchedOffer = null;
            PopUpWindowModel.SetChanged();
        }

        private void OnRewardVideoAdClosed()
        {
            // Closing logs the ad as served without a click, then ends the watch and detaches
            // every video handler.
            MonoSingleton<FlurryController>.Instance.LogAdServed(AdProviderType.AdMob, AdScreenType.Offers, false);
            _watchedOffer = null;
            UnsubscribeFromVideo();
        }

        private void OnRewardVideoAdClicked()
        {
            // A click logs the ad as served with a click and ends the watch in the same way.
            MonoSingleton<FlurryController>.Instance.LogAdServed(AdProviderType.AdMob, AdScreenType.Offers, true);
            _watchedOffer = null;
            UnsubscribeFromVideo();
        }

        private void OnRewardVideoAdFailedToLoad()
        {
            // A failed load ends the watch with no reward and no log, so another offer can be
            // tapped.
            _watchedOffer = null;
            UnsubscribeFromVideo();
        }

        private void OnInvestmentAmountChanged(float value)
        {
            _investmentAmount.text = FormatFunds((long) value);
        }

        /// <summary>
        /// Invests the amount set on the slider in the company, adding to what is already there.
        /// </summary>
        private void OnBuyInvestmentButtonClicked(int index)
        {
            // A slider at 0 (or under 1 after truncation) buys nothing and plays no sound.
            var amount = (long) _investmentAmountSlider.value;
            if (index >= _companies.Count || amount <= 0)
            {
                return;
            }

            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);

            var investments = PopUpWindowModel.Investments.Investments;
            long value;
            investments.TryGetValue(_companies[index], out value);
            // Adds to the current holding. For example, 500 already held and 200 bought give 700.
            investments[_companies[index]] = value + amount;
            UserService.ConsumeMoney(amount);
            // The slider goes back to 0 after each purchase, so the next buy needs a new amount.
            _investmentAmountSlider.value = 0;
            SaveInvestments();
        }

        /// <summary>
        /// Sells the whole holding in the company at its present value.
        /// </summary>
        private void OnSellInvestmentButtonClicked(int index)
        {
            long value;
            // A company with no entry can't be sold. A present entry is removed whole, and its
            // full value is paid out.
            if (index >= _companies.Count || !PopUpWindowModel.Investments.Investments.TryGetValue(_companies[index], out value))
            {
                return;
            }

            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);

            PopUpWindowModel.Investments.Investments.Remove(_companies[index]);
            UserService.AddMoney(value);
            SaveInvestments();
        }

        /// <summary>
        /// Saves the investments to Documents storage and the user's changed money, then redraws
        /// the window.
        /// </summary>
        private void SaveInvestments()
        {
            PopUpWindowModel.Investments.Save(StorageType.Documents);
            PopUpWindowModel.User.Save();
            PopUpWindowModel.SetChanged();
        }

        #endregion
    }
}
