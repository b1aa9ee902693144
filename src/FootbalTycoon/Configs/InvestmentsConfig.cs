using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Configs
{
    public sealed class InvestmentsConfig : UnityConfig<InvestmentsConfig, JSonSerializationPolicy>
    {
    }
}
