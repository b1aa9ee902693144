/*
 * Declares loan settings on a UnityConfig typed with a JSON serialization policy. Its defaults are
 * a minimum interest percent of 2, a minimum loan balance of 1000 and five ConfigLoan tiers.
 */
using System.Collections.Generic;
using UnityEngine;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using FootbalTycoon.Configs;

namespace FootbalTycoon.Configs
{
    public class LoansConfig : UnityConfig<LoansConfig, JSonSerializationPolicy>
    {
        public const string FILE_URL = "https://www.dropbox.com/s/exampleshare01/SponsorsConfig.json?dl=1";

        public int MinInteresPercent = 2;
        public int MinLoanBalance = 1000;

        /// <summary>
        /// Tiers rise in both loan percent and starting interest from first to last. For example,
        /// the first covers loan percent 6 to 9 with interest 8 to 10, and the last covers 24 to 30
        /// with 30 to 60.
        /// </summary>
        public List<ConfigLoan> LoansList = new List<ConfigLoan>()
        {
            new ConfigLoan(minLoanPercent: 6, maxLoanPercent: 9, minStartingInterest: 8, maxStartingInterest: 10),
            new ConfigLoan(minLoanPercent: 10, maxLoanPercent: 14, minStartingInterest: 9, maxStartingInterest: 14),
            new ConfigLoan(minLoanPercent: 15, maxLoanPercent: 19, minStartingInterest: 15, maxStartingInterest: 30),
            new ConfigLoan(minLoanPercent: 20, maxLoanPercent: 24, minStartingInterest: 20, maxStartingInterest: 40),
            new ConfigLoan(minLoanPercent: 24, maxLoanPercent: 30, minStartingInterest: 30, maxStartingInterest: 60),
        };
    }
}
