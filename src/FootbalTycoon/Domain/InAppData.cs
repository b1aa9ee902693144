using System;
using System.Collections.Generic;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using SyroLio.InApp;

namespace FootbalTycoon.Domain
{
    /// <summary>
    /// Store prices last read, shown while the store is not ready.
    /// </summary>
    [Serializable]
    public sealed class InAppData : UnityConfig<InAppData, JSonSerializationPolicy>
    {
        public Dictionary<InAppProductType, string> InAppCachedPrices = new Dictionary<InAppProductType, string>();

        public void Save()
        {
            Save(StorageType.Documents);
        }
    }
}
