/*
 * Shows an accident bill drawn from the user profile and charges it when the pay button is
 * pressed. The expense is created in OnPopUpWindowModelApplied, and OnPopUpWindowModelChanged
 * reads it to fill the texts, so the texts need a non-null profile to have been applied first. The
 * pay listener is added in OnStart and removed in OnReleaseResources.
 */
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.UnexpectedExpensesWindow;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.UnexpectedAccidentWindow
{
    /// <summary>
    /// An accident that costs the club one random unexpected expense; paying it counts it in the
    /// season's expenses and ends the accident offer.
    /// </summary>
    public sealed class UnexpectedAccidentWindowController : PopUpWindowControllerWithModel<UserProfile>
    {
        [SerializeField]
        private TextMeshProUGUI _caption;
        [SerializeField]
        private TextMeshProUGUI _expenseCaption;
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
        /// <summary>
        /// Holds the drawn expense and its amount; it stays null until a non-null profile is
        /// applied.
        /// </summary>
        private UnexpectedExpensesWindowModel _expense;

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
            // The accident sound plays each time the pop-up opens.
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.UnexpectedAccident);
        }

        protected override void OnPopUpWindowModelApplied(UserProfile model)
        {
            base.OnPopUpWindowModelApplied(model);
            // The accident is drawn once, when the window gets its model, so later changes of the
            // profile do not change the bill.
            if (model != null)
            {
                _expense = UnexpectedExpensesWindowModel.CreateUnexpectedExpenseWindowModel(model);
            }
        }

        protected override void OnPopUpWindowModelChanged(UserProfile model)
        {
            _caption.text = AppConfig.Texts.UnexpectedExpensesWindow.AccidentCaption;
            _expenseCaption.text = _expense.Expense.GetExpenseCaption();
            _text.text = _expense.Expense.GetExpenseText();
            _costCaption.text = AppConfig.Texts.UnexpectedExpensesWindow.CostCaption;
            // The amount gets thousand separators and is then placed in the funds format text.
            _cost.text = string.Format(AppConfig.Texts.FundsFormat, UIService.FormatNumberWithThousandSeparator(_expense.Amount));
            _payButtonText.text = AppConfig.Texts.UnexpectedExpensesWindow.PayButton;
        }

        /// <summary>
        /// Empty so the back key cannot leave the accident unpaid.
        /// </summary>
        protected override void OnAndroidBackButtonDown()
        {
        }

        private void OnPayButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            // The amount is counted in the season's unexpected expenses and then taken from the
            // user's money.
            PopUpWindowModel.UnexpectedExpensesSeason += _expense.Amount;
            UserService.ConsumeMoney(_expense.Amount);
            // Clearing this flag on the profile ends the accident offer, and Close then dismisses
            // the window.
            PopUpWindowModel.IsUnexpectedAccident = false;
            Close();
        }
    }
}
