/*
 * Runs a list of command types one after another on this command's game object, waiting a
 * configured delay before each one. For every entry a TimeCommand with that delay runs first. Its
 * response starts the entry's command, and that command's response advances the index. With two
 * entries the order is delay 0, command 0, delay 1, command 1, and then the sequencer finishes
 * with success.
 */
using System;

namespace SyroLio.Core
{
    public sealed class SequencedCommand
    {
        public readonly Type CommandType;
        public readonly float DelayBeforeStart;
        public readonly object[] CommandParams;

        public SequencedCommand(Type commandType, float delayBeforeStart, object[] commandParams)
        {
            CommandType = commandType;
            DelayBeforeStart = delayBeforeStart;
            CommandParams = commandParams;
        }
    }

    public sealed class StateCommandSequencer : StateCommand
    {
        private SequencedCommand[] _sequencedCommands;
        private int _currentCommandIndex;
        private System.Collections.Generic.List<StateCommand> _commandsInProgress = new System.Collections.Generic.List<StateCommand>(); 

        public StateCommandSequencer()
        {}

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            // args[0] must be a SequencedCommand array with at least one entry, because the first
            // delay reads element 0.
            _sequencedCommands = (SequencedCommand[]) args[0];
            ExecuteDelay();
        }

        protected override void OnReleaseResources()
        {
            // Finishes whichever delay or command is pending with failure, which removes its
            // component.
            base.OnReleaseResources();
            foreach (StateCommand command in _commandsInProgress)
            {
                command.Terminate(false);
            }
            _commandsInProgress.Clear();
        }

        private void OnCommandFinished(StateCommand command)
        {
            _commandsInProgress.Remove(command);
            _currentCommandIndex++;
            if (_currentCommandIndex >= _sequencedCommands.Length)
            {
                FinishCommand(true);
            }
            else
            {
                ExecuteDelay();
            }
        }

        private void ExecuteDelay()
        {
            float delay = _sequencedCommands[_currentCommandIndex].DelayBeforeStart;
            var delayCommand = MonoCommand.ExecuteOn<UI.Commands.TimeCommand>(gameObject, new object[] { delay });
            delayCommand.AsyncToken.AddResponder(new Responder<StateCommand>(ExecuteNextCommand));
            _commandsInProgress.Add(delayCommand);
        }

        private void ExecuteNextCommand(StateCommand command)
        {
            _commandsInProgress.Remove(command);
            var commandInfo = _sequencedCommands[_currentCommandIndex];
            // The whole CommandParams array is wrapped as a single argument, so the command's
            // OnStart finds it at args[0]. CommandType must be a StateCommand type, because the
            // result is cast with as and used directly. ExecuteOn leaves the child not owning the
            // game object, so finishing it removes only its component.
            var commandInstance = MonoCommand.ExecuteOn(commandInfo.CommandType, gameObject, new object[] { commandInfo.CommandParams }) as StateCommand;
            commandInstance.AsyncToken.AddResponder(new Responder<StateCommand>(OnCommandFinished));
            _commandsInProgress.Add(commandInstance);
        }
    }
}
