using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Configs
{
    public sealed class StadiumFacilitiesConfig : UnityConfig<StadiumFacilitiesConfig, JSonSerializationPolicy>
    {
        public int MaxLevel = 5;

        /// <summary>
        /// By level: the price of the next level (at 0 the purchase), the highest ticket price
        /// and the fans' satisfaction bonus.
        /// </summary>
        public long[] UpgradeCostByLevel = {2000, 5000, 10000, 20000, 40000};
        public float[] MaxTicketPriceByLevel = {0f, 2f, 3f, 4f, 5f, 6f};
        public float[] FanReactionByLevel = {0f, 0.4f, 0.55f, 0.7f, 0.85f, 1f};
    }
}
