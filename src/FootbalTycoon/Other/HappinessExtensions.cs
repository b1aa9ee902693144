using UnityEngine;

namespace FootbalTycoon.Other
{
    public static class HappinessExtensions
    {
        /// <summary>
        /// Fan happiness from 0 to 1: half or more shows the positive colour, less the negative one.
        /// </summary>
        public static Color GetColorsByHappiness(this float happiness)
        {
            return happiness >= 0.5f
                ? AppConfig.Colors.PositiveSatisfactionColor
                : AppConfig.Colors.NegativeSatisfactionColor;
        }
    }
}
