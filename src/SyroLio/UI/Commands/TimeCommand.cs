using SyroLio.Core;

namespace SyroLio.UI.Commands
{
    /// <summary>
    /// Finishes with success once args[0] seconds have passed; a zero delay finishes on the first
    /// frame.
    /// </summary>
    public sealed class TimeCommand : StateCommand
    {
        public TimeCommand()
        { }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            ScheduleUpdate((float) args[0], false);
        }

        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();
            FinishCommand(true);
        }
    }
}
