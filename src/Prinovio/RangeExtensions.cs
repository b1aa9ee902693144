using UnityEngine.SocialPlatforms;

namespace Prinovio
{
    public static class RangeExtensions
    {
        /// <summary>
        /// The last index in the range; from - 1 for an empty range.
        /// </summary>
        public static int Last(this Range range)
        {
            return range.from + range.count - 1;
        }
    }
}
