/*
 * Maps a payment type to its period from AppConfig.Sponsors and its name from AppConfig.Texts.
 */
using System;

namespace FootbalTycoon.Enums
{
    public static class PaymentTypeExtension
    {
        public static TimeSpan GetTimeSpan(this PaymentType paymentType)
        {
            return AppConfig.Sponsors.TimeSpanForPaymentMap[paymentType];
        }

        public static string GetPaymentName(this PaymentType paymentType)
        {
            return AppConfig.Texts.PaymentTypeNames[paymentType];
        }
    }
}
