/*
 * Waits on a set of already started state commands passed in as arguments and finishes with
 * success once each of them has fired its response. Releasing it terminates every command still
 * pending with failure.
 */
using System.Collections.Generic;
using LinqTools;

namespace SyroLio.Core
{
    public sealed class ParallelStateCommand : StateCommand
    {
        private List<StateCommand> _commandsInProgress = new List<StateCommand>();

        public ParallelStateCommand()
        { }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            foreach (var command in args.Cast<StateCommand>())
            {
                command.AsyncToken.AddResponder(new Responder<StateCommand>(OnCommandFinished));
                _commandsInProgress.Add(command);
            }
        }

        protected override void OnReleaseResources()
        {
            // The base call clears IsRunning first, so the OnCommandFinished callbacks triggered
            // by the terminations below return early and the list is not changed while it is being
            // enumerated.
            base.OnReleaseResources();
            foreach (var command in _commandsInProgress)
            {
                command.Terminate(false);
            }

            _commandsInProgress.Clear();
        }

        private void OnCommandFinished(StateCommand command)
        {
            if (!IsRunning)
                return;

            _commandsInProgress.Remove(command);
            if (_commandsInProgress.Count == 0)
            {
                FinishCommand(true);
            }
        }
    }
}
