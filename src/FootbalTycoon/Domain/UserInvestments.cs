using System;
using System.Collections.Generic;
using System.Linq;
using FootbalTycoon.Enums;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Domain
{
    /// <summary>
    /// Money invested by company; each update moves every investment by a random share within
    /// its company's range.
    /// </summary>
    [Serializable]
    public sealed class UserInvestments : UnityConfig<UserInvestments, JSonSerializationPolicy>
    {
        public Dictionary<InvestmentCompany, long> Investments = new Dictionary<InvestmentCompany, long>();
        public DateTime NextUpdateTime;

        /// <summary>
        /// Catches up one update per elapsed period; with nothing invested the schedule restarts
        /// from now.
        /// </summary>
        public void UpdateTime(DateTime currentDate)
        {
            if (Investments.Count == 0)
            {
                NextUpdateTime = currentDate.Add(AppConfig.Investments.UpdateFrequency);
                return;
            }

            while (currentDate >= NextUpdateTime)
            {
                foreach (var company in Investments.Keys.ToList())
                {
                    var range = AppConfig.Investments.ChangeRangeByCompany[company];
                    Investments[company] += (long) (Investments[company] * MathUtil.random(range[0], range[1]));
                }
                NextUpdateTime = NextUpdateTime.Add(AppConfig.Investments.UpdateFrequency);
            }
        }
    }
}
