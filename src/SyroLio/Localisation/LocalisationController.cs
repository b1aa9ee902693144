/*
 * A MonoSingleton that holds one LocalisationData, made along with the controller and never
 * replaced, so every reader of the property shares that one object.
 */
using SyroLio.Core;

namespace SyroLio.Localisation
{
    /// <summary>
    /// Keeps the app's localisation data.
    /// </summary>
    public sealed class LocalisationController : MonoSingleton<LocalisationController>
    {
        private readonly LocalisationData _localisationData = new LocalisationData();

        public LocalisationData LocalisationData
        {
            get { return _localisationData; }
        }
    }
}
