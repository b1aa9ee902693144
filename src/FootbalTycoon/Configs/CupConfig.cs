using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Configs
{
    public sealed class CupConfig : UnityConfig<CupConfig, JSonSerializationPolicy>
    {
        /// <summary>
        /// Cup places from 1 up to this one earn a trophy.
        /// </summary>
        public int CupPrizePlaces = 3;
    }
}
