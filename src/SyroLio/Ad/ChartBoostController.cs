/*
 * Declares a singleton MonoBehaviour that adds nothing to MonoSingleton.
 */
using FootbalTycoon;
using JetBrains.Annotations;
using SyroLio.Core;

namespace SyroLio.Ad
{
    public sealed class ChartBoostController : MonoSingleton<ChartBoostController>
    {
    }
}
