using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Configs
{
    public sealed class FundRaiserConfig : UnityConfig<FundRaiserConfig, JSonSerializationPolicy>
    {
        /// <summary>
        /// Money per tap before the fame level's bonus is added.
        /// </summary>
        public float BaseFundsPerClick = 1f;
    }
}
