/*
 * Fills its labels from an UnexpectedExpensesWindowModel and charges that model's Amount when the
 * pay button is clicked. The button listener is added in OnStart and removed in
 * OnReleaseResources, so each start is paired with one release. OnPopUpStart picks a sound from
 * the expense kind, and every model change rewrites all five labels from the model and the
 * configured texts. The pay handler runs in a fixed order: click sound, season total,
 * UserService.ConsumeMoney, the processed mark on the profile, then Close.
 */
using FootbalTycoon.Enums;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.UnexpectedExpensesWindow
{
    /// <summary>
    /// A bill the club has to pay: paying charges it, counts it in the season's expenses and ends
    /// the pending expense, which reopens this window until it is paid.
    /// </summary>
    public sealed class UnexpectedExpensesWindowController : PopUpWindowControllerWithModel<UnexpectedExpensesWindowModel>
    {
        [SerializeField]
        private TextMeshProUGUI _caption;
        [SerializeField]
        private TextMeshProUGUI _text;
        [SerializeField]
        private TextMeshProUGUI _costCaption;
        [SerializeField]
        private TextMeshProUGUI _cost;
        [SerializeField]
        private ExtendedButton _payButton;
        [SerializeField]
        private TextMeshProUGUI _payButtonText;

        protected override void OnStart()
        {
            base.OnStart();
            _payButton.PointerClick.AddListener(OnPayButtonClicked);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _payButton.PointerClick.RemoveListener(OnPayButtonClicked);
        }

        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);
            // Only NightOut has its own sound; every other expense kind plays UnexpectedFixes.
            MonoSingleton<SoundManager>.Instance.PlayEffect(PopUpWindowModel.Expense == UnexpectedExpense.NightOut
                ? SoundEffect.UnexpectedNightOut
                : SoundEffect.UnexpectedFixes);
        }

        protected override void OnPopUpWindowModelChanged(UnexpectedExpensesWindowModel model)
        {
            _caption.text = model.Expense.GetExpenseCaption();
            _text.text = model.Expense.GetExpenseText();
            _costCaption.text = AppConfig.Texts.UnexpectedExpensesWindow.CostCaption;
            // Amount is grouped with thousand separators first, then placed into the FundsFormat
            // pattern.
            _cost.text = string.Format(AppConfig.Texts.FundsFormat, UIService.FormatNumberWithThousandSeparator(model.Amount));
            _payButtonText.text = AppConfig.Texts.UnexpectedExpensesWindow.PayButton;
        }

        /// <summary>
        /// Empty so the back key cannot leave the bill unpaid.
        /// </summary>
        protected override void OnAndroidBackButtonDown()
        {
        }

        private void OnPayButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            PopUpWindowModel.UserProfile.UnexpectedExpensesSeason += PopUpWindowModel.Amount;
            UserService.ConsumeMoney(PopUpWindowModel.Amount);
            PopUpWindowModel.UserProfile.UnexpectedExpenseProcessed();
            Close();
        }
    }
}
