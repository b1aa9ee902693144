using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Configs
{
    public sealed class StadiumFacilitiesConfig : UnityConfig<StadiumFacilitiesConfig, JSonSerializationPolicy>
    {
        public int MaxLevel = 5;
    }
}
