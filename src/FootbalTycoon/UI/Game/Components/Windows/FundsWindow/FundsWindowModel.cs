using System;
using FootbalTycoon.Domain;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.Windows.FundsWindow
{
    /// <summary>
    /// The club's money for the funds window: the season's projected income and expenses (the
    /// same projection as the profit-loss warning), the fundraiser, loans, video offers and
    /// investments.
    /// </summary>
    public sealed class FundsWindowModel : Observable
    {
        public UserProfile User;
        public Fans Fans;
        public UserSponsors Sponsors;
        public Team Team;
        public UserOffers Offers;
        public UserLoans Loans;
        public UserInvestments Investments;
        public Championship Championship;

        public long SponsorsIncome => (long) Sponsors.GetIncomePerSeason();

        public long FansIncome => Fans.GetIncomePerGame() * Championship.Rounds.Count;

        public long Wages => Team.SeasonWages;

        public long LoanFee => (Loans.ActiveLoan?.DebtAmount ?? 0) + Loans.InterestSeason;

        public long UnexpectedExpenses => User.UnexpectedExpensesSeason;

        public long Balance => SponsorsIncome + FansIncome - Wages - LoanFee - UnexpectedExpenses;

        /// <summary>
        /// Money one fundraiser tap brings: the base amount plus the popularity level's tap bonus.
        /// </summary>
        public long FundsPerTap => (long) (AppConfig.FundRaiser.BaseFundsPerClick + TapBonus);

        public float TapBonus => AppConfig.Luxury.PopularityInfoByLevel[User.PopularityLevel].CumulativeMoneyTapBonus;

        public static FundsWindowModel CreateFundsWindowModel(UserProfile user, Fans fans, UserSponsors sponsors,
            Team team, UserOffers offers, UserLoans loans, UserInvestments investments, Championship championship)
        {
            var model = new FundsWindowModel();
            model.User = user;
            model.Fans = fans;
            model.Sponsors = sponsors;
            model.Team = team;
            model.Offers = offers;
            model.Loans = loans;
            model.Investments = investments;
            model.Championship = championship;

            return model;
        }

        /// <summary>
        /// A video offer pays its rate of a game's ticket income, counted as at least the offers'
        /// money threshold: rate 0.1 and a 20,000 income pay 2,000.
        /// </summary>
        public long GetOfferReward(Offer offer)
        {
            return (long) (offer.Rate * Math.Max(AppConfig.Offers.MoneyThreshold, Fans.GetIncomePerGame()));
        }
    }
}
