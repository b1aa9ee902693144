/*
 * Base state command with an empty start, reporting through AsyncToken<StateCommand>.
 */
namespace SyroLio.Core
{
    public class StateCommand : MonoCommand<StateCommand>
    {
        public StateCommand() {}

        protected override void OnStart(object[] args)
        {}
    }
}
