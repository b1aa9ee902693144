// Stand-in for UnityEngine.Scripting, UnityEngine.Profiling and UnityEngine.Assertions: imported by the code, nothing in them called.
namespace UnityEngine.Scripting
{
    /// <summary>Marks code the linker must keep.</summary>
    [System.AttributeUsage(System.AttributeTargets.All)]
    public sealed class PreserveAttribute : System.Attribute { }
}

namespace UnityEngine.Profiling
{
    public static class Profiler { }
}

namespace UnityEngine.Assertions
{
    public static class Assert { }
}
