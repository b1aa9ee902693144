using FootbalTycoon.Domain;

namespace FootbalTycoon.UI.Game.Components
{
    /// <summary>
    /// Wraps the current championship; the hub rebuilds it with each new model.
    /// </summary>
    public sealed class ChampionshipsController
    {
        private readonly Championship _model;

        public ChampionshipsController(Championship model) => _model = model;
    }
}
