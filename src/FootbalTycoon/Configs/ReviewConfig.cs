using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Configs
{
    /// <summary>
    /// Whole days counted from the install and from the last review request.
    /// </summary>
    public sealed class ReviewConfig : UnityConfig<ReviewConfig, JSonSerializationPolicy>
    {
        public int DaysUntilFirstReviewAvailable = 3;
        public int DaysUntilSecondReviewAvailable = 30;
    }
}
