/*
 * Turns an integer into its English ordinal text for display.
 */
namespace FootbalTycoon.Enums
{
    public static class IntExtensions
    {
        /// <summary>
        /// Adds the English ordinal suffix: 1 gives "1st", 2 "2nd", 3 "3rd", 11 to 13 take "th".
        /// </summary>
        public static string ToStringWithOrdinal(this int number)
        {
            var lastTwo = number % 100;
            // This check comes before the last-digit switch, so 112, whose last digit is 2, gives
            // "112th" and not "112nd".
            if (lastTwo >= 11 && lastTwo <= 13)
            {
                return number + "th";
            }

            // Here only the last digit decides: 21 gives "21st", 102 gives "102nd".
            switch (number % 10)
            {
                case 1:
                    return number + "st";
                case 2:
                    return number + "nd";
                case 3:
                    return number + "rd";
                default:
                    return number + "th";
            }
        }
    }
}
