/*
 * Holds one loan tier's bounds: a loan-percent range and a starting-interest range. The
 * constructor copies its four integers unchanged and does not check that min ≤ max.
 */
using UnityEngine;
using FootbalTycoon.Configs;

namespace FootbalTycoon.Configs
{
    public class ConfigLoan
    {
        public int MinLoanPercent;
        public int MaxLoanPercent;
        public int MinStartingInterest;
        public int MaxStartingInterest;

        public ConfigLoan(int minLoanPercent, int maxLoanPercent, int minStartingInterest, int maxStartingInterest)
        {
            MinLoanPercent = minLoanPercent;
            MaxLoanPercent = maxLoanPercent;
            MinStartingInterest = minStartingInterest;
            MaxStartingInterest = maxStartingInterest;
        }
    }
}
