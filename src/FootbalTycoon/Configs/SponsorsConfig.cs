using System;
using System.Collections.Generic;
using FootbalTycoon.Enums;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Configs
{
    public sealed class SponsorsConfig : UnityConfig<SponsorsConfig, JSonSerializationPolicy>
    {
        public TimeSpan SponsorsTableUpdateFrequency = new TimeSpan(7, 0, 0, 0);

        /// <summary>
        /// Game time between two payments of each payment type.
        /// </summary>
        public Dictionary<PaymentType, TimeSpan> TimeSpanForPaymentMap = new Dictionary<PaymentType, TimeSpan>()
        {
            {PaymentType.Seasonal, new TimeSpan(120, 0, 0, 0)},
            {PaymentType.Monthly, new TimeSpan(30, 0, 0, 0)},
        };

        /// <summary>
        /// Sponsors listed per type, the active one included. An offer of level n asks for
        /// FansRequirementByLevel[n - 1] of the current fans and pays PaymentPerFanMap of its
        /// payment type for each fan it asks for.
        /// </summary>
        public int SponsorsPerType = 3;
        public float[] FansRequirementByLevel = {0.5f, 0.8f, 1.2f};
        public Dictionary<PaymentType, float> PaymentPerFanMap = new Dictionary<PaymentType, float>()
        {
            {PaymentType.Seasonal, 4f},
            {PaymentType.Monthly, 1f},
        };
    }
}
