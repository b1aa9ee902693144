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
    }
}
