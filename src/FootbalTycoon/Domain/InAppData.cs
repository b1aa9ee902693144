using System;
using System.Collections.Generic;
using System.Linq;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using SyroLio.InApp;

namespace FootbalTycoon.Domain
{
    /// <summary>
    /// Store prices last read, shown while the store is not ready; the config's default prices until then.
    /// </summary>
    [Serializable]
    public sealed class InAppData : UnityConfig<InAppData, JSonSerializationPolicy>
    {
        public Dictionary<InAppProductType, string> InAppCachedPrices = AppConfig.InApp.InAppInfoMap.ToDictionary(info => info.Key, info => info.Value.DefaultPrice);

        public void Save()
        {
            Save(StorageType.Documents);
        }
    }
}
