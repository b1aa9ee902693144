// Stand-in for UnityEngine.SocialPlatforms.Range (UnityEngine.CoreModule): a start and a count.
namespace UnityEngine.SocialPlatforms
{
    public struct Range
    {
        public int from;
        public int count;

        public Range(int fromValue, int valueCount)
        {
            from = fromValue;
            count = valueCount;
        }
    }
}
