/*
 * A state command whose start does nothing, so it stays running until terminated or destroyed.
 */
namespace SyroLio.Core
{
    public sealed class DownloadManagerWorkState : StateCommand
    {
        public DownloadManagerWorkState()
        { }

        protected override void OnStart(object[] args)
        {}
    }
}
