using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Configs
{
    public sealed class LeaguesConfig : UnityConfig<LeaguesConfig, JSonSerializationPolicy>
    {
    }
}
