using System;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Components.Flurry
{
    /// <summary>
    /// Analytics state kept between sessions.
    /// </summary>
    [Serializable]
    public sealed class FlurryData : UnityConfig<FlurryData, JSonSerializationPolicy>
    {
    }
}
