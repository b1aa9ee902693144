// Stand-in for FullSerializer's fsData (the serializer's JSON value); the game only names the type.
namespace FullSerializer
{
    public sealed class fsData
    {
    }
}
