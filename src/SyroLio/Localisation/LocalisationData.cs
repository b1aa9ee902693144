using SyroLio.Core;

namespace SyroLio.Localisation
{
    /// <summary>
    /// Observable localisation state shown by the language selection window.
    /// </summary>
    public sealed class LocalisationData : Observable
    {
    }
}
