/*
 * Builds the data for one unexpected-expense window: the profile to charge, a kind drawn with
 * MathUtil.random from all UnexpectedExpense values, and a price.
 */
using System;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.Windows.UnexpectedExpensesWindow
{
    /// <summary>
    /// A random expense costing a share of the club's money.
    /// </summary>
    public sealed class UnexpectedExpensesWindowModel : Observable
    {
        public UserProfile UserProfile;
        public UnexpectedExpense Expense;
        public long Amount;

        public static UnexpectedExpensesWindowModel CreateUnexpectedExpenseWindowModel(UserProfile userProfile)
        {
            var expenses = EnumUtils.GetValues<UnexpectedExpense>();
            var model = new UnexpectedExpensesWindowModel();
            model.UserProfile = userProfile;
            model.Expense = expenses[MathUtil.random(0, expenses.Count - 1)];
            // Money below zero counts as 0, which gives an amount of 0; e.g. 50,000 money and a
            // drawn 12 give 50,000 * 12 / 100 = 6,000, with fractions dropped by long division.
            model.Amount = Math.Max(0, userProfile.Money) *
                MathUtil.random(AppConfig.UnexpectedExpenses.MinExpensePercent, AppConfig.UnexpectedExpenses.MaxExpensePercent) / 100;
            return model;
        }
    }
}
