using System;
using System.Collections.Generic;
using System.Linq;
using FootbalTycoon.Services;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Domain
{
    /// <summary>
    /// The loan being repaid, the loans on offer and the interest charged this season.
    /// </summary>
    [Serializable]
    public sealed class UserLoans : UnityConfig<UserLoans, JSonSerializationPolicy>
    {
        public Loan ActiveLoan;
        public List<Loan> AvailableLoans = new List<Loan>();
        public long InterestSeason;

        /// <summary>
        /// One offer per loan tier, to be repaid over the matches left in the championship.
        /// </summary>
        public static List<Loan> CreateLoanOffers(UserProfile userProfile, UserChampionships championships)
        {
            var games = Math.Max(1, championships.Championship.Rounds.Count - championships.Championship.CurrentRound);
            return AppConfig.Loans.LoansList.Select(tier => Loan.CreateLoan(userProfile.Money, tier, games)).ToList();
        }

        /// <summary>
        /// Closes the active loan; paying it off early also charges the debt still left.
        /// </summary>
        public void PayLoan(bool isPaidOffEarly)
        {
            if (isPaidOffEarly)
            {
                UserService.ConsumeMoney(ActiveLoan.DebtAmount);
            }
            ActiveLoan = null;
        }

        public void Save()
        {
            Save(StorageType.Documents);
        }
    }

    /// <summary>
    /// A loan of a share of the club's money, repaid with its interest in equal payments, one per
    /// match.
    /// </summary>
    [Serializable]
    public sealed class Loan
    {
        public long Amount;
        public int InterestPercent;
        public long DebtAmount;
        public long Payment;
        public int GamesTillPayment;

        public static Loan CreateLoan(long money, Configs.ConfigLoan tier, int games)
        {
            var loan = new Loan();
            loan.Amount = Math.Max(AppConfig.Loans.MinLoanBalance,
                money * MathUtil.random(tier.MinLoanPercent, tier.MaxLoanPercent) / 100);
            loan.InterestPercent = Math.Max(AppConfig.Loans.MinInteresPercent,
                MathUtil.random(tier.MinStartingInterest, tier.MaxStartingInterest));
            loan.DebtAmount = loan.Amount + loan.Amount * loan.InterestPercent / 100;
            loan.GamesTillPayment = games;
            loan.Payment = loan.DebtAmount / games;
            return loan;
        }

        /// <summary>
        /// Books the payment charged for the match just played.
        /// </summary>
        public void MonthlyPay()
        {
            DebtAmount -= Payment;
            GamesTillPayment--;
        }
    }
}
