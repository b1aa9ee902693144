using SyroLio.Data;
using SyroLio.Data.Serialization;
using UnityEngine;

namespace FootbalTycoon.Configs
{
    /// <summary>
    /// Colours shared by several windows.
    /// </summary>
    public sealed class ColorsConfig : UnityConfig<ColorsConfig, JSonSerializationPolicy>
    {
        /// <summary>
        /// The jersey palette, indexed by JerseyColor.ColorIndex. The colours differ from each
        /// other, so taking out a team's two colours always leaves some for the ball.
        /// </summary>
        public Color[] JerseyColors =
        {
            new Color(1f, 1f, 1f),          // white
            new Color(0.1f, 0.1f, 0.1f),    // black
            new Color(0.85f, 0.1f, 0.1f),   // red
            new Color(0.1f, 0.3f, 0.85f),   // blue
            new Color(0.1f, 0.6f, 0.2f),    // green
            new Color(1f, 0.85f, 0.1f),     // yellow
            new Color(1f, 0.5f, 0f),        // orange
            new Color(0.5f, 0.2f, 0.7f),    // purple
        };

        public Color InsufficientFundsColor = new Color(0.9f, 0.2f, 0.2f);
        public Color NeutralFundsColor = new Color(1f, 0.85f, 0.3f);
        public Color PositiveSatisfactionColor = new Color(0.3f, 0.8f, 0.3f);
        public Color NegativeSatisfactionColor = new Color(0.9f, 0.2f, 0.2f);
    }
}
