using System;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Domain
{
    /// <summary>
    /// When the app was installed and last asked for a review; both start at creation.
    /// </summary>
    [Serializable]
    public sealed class AppReviewData : UnityConfig<AppReviewData, JSonSerializationPolicy>
    {
        public DateTime InstallDate = DateTime.UtcNow;
        public DateTime LastReviewDate = DateTime.UtcNow;
        public bool FirstReviewShown;
    }
}
