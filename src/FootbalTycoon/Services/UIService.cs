using System;
using System.Globalization;

namespace FootbalTycoon.Services
{
    /// <summary>
    /// Number and time formatting as the windows show them.
    /// </summary>
    public static class UIService
    {
        /// <summary>
        /// 1234567 gives "1,234,567".
        /// </summary>
        public static string FormatNumberWithThousandSeparator(long number)
        {
            return number.ToString("#,0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 1000 gives "1K", 2500000 gives "2.5M"; below a thousand the number is kept.
        /// </summary>
        public static string FormatNumberByThousands(long number)
        {
            if (Math.Abs(number) >= 1000000)
            {
                return (number / 1000000d).ToString("0.#", CultureInfo.InvariantCulture) + "M";
            }

            if (Math.Abs(number) >= 1000)
            {
                return (number / 1000d).ToString("0.#", CultureInfo.InvariantCulture) + "K";
            }

            return number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Time left in its two largest units, e.g. "2d 5h", "5h 30m" or "30m"; a past time gives "0m".
        /// </summary>
        public static string GetNextDateFormattedTime(TimeSpan time)
        {
            if (time < TimeSpan.Zero)
            {
                time = TimeSpan.Zero;
            }

            if (time.Days > 0)
            {
                return string.Format("{0}d {1}h", time.Days, time.Hours);
            }

            return time.Hours > 0
                ? string.Format("{0}h {1}m", time.Hours, time.Minutes)
                : string.Format("{0}m", time.Minutes);
        }
    }
}
