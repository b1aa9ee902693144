using System;
using System.Collections.Generic;
using FootbalTycoon.Enums;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Configs
{
    public sealed class InvestmentsConfig : UnityConfig<InvestmentsConfig, JSonSerializationPolicy>
    {
        public TimeSpan UpdateFrequency = new TimeSpan(1, 0, 0, 0);

        /// <summary>
        /// Range of the share by which an investment's value changes each update: index 0 is the
        /// lower bound, 1 the upper one.
        /// </summary>
        public Dictionary<InvestmentCompany, float[]> ChangeRangeByCompany = new Dictionary<InvestmentCompany, float[]>()
        {
            {InvestmentCompany.TBills, new[] {0f, 0.001f}},
            {InvestmentCompany.Gold, new[] {-0.01f, 0.012f}},
            {InvestmentCompany.Silver, new[] {-0.015f, 0.017f}},
            {InvestmentCompany.Bitcoin, new[] {-0.08f, 0.09f}},
            {InvestmentCompany.BlueChipStocks, new[] {-0.02f, 0.025f}},
            {InvestmentCompany.PennyStocks, new[] {-0.1f, 0.1f}},
        };
    }
}
