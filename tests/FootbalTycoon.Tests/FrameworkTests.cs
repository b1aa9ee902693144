/*
 * Exercises the command framework under simulated time: a state flow that branches on failure, the
 * sequencer with its delays and early termination, parallel and timed commands, and save files for
 * a missing model part and for Type-valued fields. The nested StateCommand classes write to one
 * shared log, so the tests can check which states ran and in what order. The timing checks treat
 * the number passed to EngineLoop.Run as elapsed seconds. Every test starts with a reset loop, an
 * empty log and its own SaveFolder.
 */
using System;
using System.Collections.Generic;
using FootbalTycoon.Domain;
using FootbalTycoon.UI.Tutorial;
using SyroLio.Core;
using SyroLio.Data;
using SyroLio.UI.Commands;
using UnityEngine;
using Xunit;

namespace FootbalTycoon.Tests
{
    public sealed class FrameworkTests : IDisposable
    {
        /// <summary>
        /// Static because the framework creates the state classes itself from their types, so they
        /// cannot be handed an instance. Sharing it is workable only because test parallelization
        /// is disabled for the assembly.
        /// </summary>
        private static readonly List<string> Log = new List<string>();
        private readonly SaveFolder _saveFolder = new SaveFolder();

        public FrameworkTests()
        {
            EngineLoop.Reset();
            Log.Clear();
        }

        public void Dispose()
        {
            _saveFolder.Dispose();
        }

        private sealed class LoggingState : StateCommand
        {
            protected override void OnStart(object[] args)
            {
                // A sequenced step's own argument array arrives as the first element of args. For
                // example, a step built with { "a" } logs "a".
                Log.Add((string) ((object[]) args[0])[0]);
                FinishCommand(true);
            }
        }

        private sealed class FirstState : StateCommand
        {
            protected override void OnStart(object[] args)
            {
                Log.Add("first");
                // Finishing with false makes the flow take the failure branch declared for
                // FirstState.
                FinishCommand(false);
            }
        }

        private sealed class RecoverState : StateCommand
        {
            protected override void OnStart(object[] args)
            {
                // The test expects the flow to pass the container as the first argument, so the
                // log line ends in True.
                Log.Add("recover:" + (args[0] is Container));
                FinishCommand(true);
            }
        }

        private sealed class LastState : StateCommand
        {
            protected override void OnStart(object[] args)
            {
                // Never finishes, so it stays the machine's current state and the flow ends there.
                Log.Add("last");
            }
        }

        private sealed class Container : IStateMachineContainer
        {
            public readonly StateMachine StateMachine;
            private readonly StateFlow _flow;

            public Container()
            {
                GameObject = new GameObject("flow");
                StateMachine = new StateMachine(this);
                _flow = new StateFlow(this, StateMachine);
                // For FirstState, the second type is the one the test expects after success and
                // the third the one after failure. RecoverState has only a success branch.
                _flow.Add(new StateFlow.NextStatePair(typeof(FirstState), typeof(LastState), typeof(RecoverState)));
                _flow.Add(new StateFlow.NextStatePair(typeof(RecoverState), typeof(LastState)));
            }

            public GameObject GameObject { get; private set; }

            public void Next(StateCommand previousState)
            {
                _flow.Next(previousState);
            }
        }

        [Fact]
        public void StateFlowFollowsFailureBranchThenSuccess()
        {
            var container = new Container();
            container.StateMachine.ApplyState<FirstState>();

            // Half a second of engine time is enough for the whole chain: FirstState, then
            // RecoverState, then LastState.
            EngineLoop.Run(0.5f);

            Assert.Equal(new[] { "first", "recover:True", "last" }, Log);
            Assert.IsType<LastState>(container.StateMachine.State);
        }

        [Fact]
        public void SequencerWaitsEachDelayAndReportsFinish()
        {
            var finished = false;
            var steps = new[]
            {
                new SequencedCommand(typeof(LoggingState), 0.5f, new object[] { "a" }),
                new SequencedCommand(typeof(LoggingState), 0.5f, new object[] { "b" })
            };
            // The steps array is passed as the single argument of the sequencer.
            MonoCommand.ExecuteOn<StateCommandSequencer>(new GameObject("sequence"), new object[] { steps })
                .AsyncToken.AddResponder(new Responder<StateCommand>(c => finished = true));

            // Worked timing: step a starts after its 0.5 s delay, and b needs another 0.5 s, so b
            // runs at 1.0 s. At 0.8 s only a has logged; the further 0.5 s (1.3 s in total) covers
            // b and the finish.
            EngineLoop.Run(0.8f);
            Assert.Equal(new[] { "a" }, Log);
            Assert.False(finished);

            EngineLoop.Run(0.5f);
            Assert.Equal(new[] { "a", "b" }, Log);
            Assert.True(finished);
        }

        [Fact]
        public void SequencerTerminatedDuringADelayStartsNoFurtherStep()
        {
            var steps = new[] { new SequencedCommand(typeof(LoggingState), 0.5f, new object[] { "a" }) };
            var sequencer = MonoCommand.ExecuteOn<StateCommandSequencer>(new GameObject("sequence"), new object[] { steps });

            // Terminating at 0.2 s, inside the first 0.5 s delay, must keep the step from ever
            // starting, even after the delay would have elapsed.
            EngineLoop.Run(0.2f);
            sequencer.Terminate(false);
            EngineLoop.Run(0.5f);
            Assert.Empty(Log);
        }

        [Fact]
        public void ParallelFinishesWhenAllHave()
        {
            var target = new GameObject("parallel");
            var finished = false;
            // Two timers of 0.3 s and 1 s. At 0.8 s only the shorter one is done; at 1.2 s both
            // are, and the parallel command reports its finish.
            MonoCommand.ExecuteOn<ParallelStateCommand>(target,
                    MonoCommand.ExecuteOn<TimeCommand>(target, 0.3f), MonoCommand.ExecuteOn<TimeCommand>(target, 1f))
                .AsyncToken.AddResponder(new Responder<StateCommand>(c => finished = true));

            EngineLoop.Run(0.8f);
            Assert.False(finished);

            EngineLoop.Run(0.4f);
            Assert.True(finished);
        }

        [Fact]
        public void TimeCommandFinishesAfterItsTime()
        {
            // A 1 s timer must still be running at 0.9 s and must have finished with success by
            // 1.1 s.
            var command = new GameObject("timer").ExecuteOn<TimeCommand>(1f);

            EngineLoop.Run(0.9f);
            Assert.True(command.IsRunning);

            EngineLoop.Run(0.2f);
            Assert.False(command.IsRunning);
            Assert.True(command.FinishedWithSuccess);
        }

        [Fact]
        public void MissingFileGivesNewModelPart()
        {
            // With no saved file, Load must give a fresh UserNews with no events instead of
            // failing.
            Assert.False(UserNews.IsExists(StorageType.Documents, UserNews.GetName()));
            Assert.Empty(UserNews.Load(StorageType.Documents, UserNews.GetName()).NewsEvents);
        }

        [Fact]
        public void TypeFieldsAndConstructorArgumentsRoundTrip()
        {
            var data = new TutorialData();
            // A step with 3 remaining steps, decremented once, must reload with 2 remaining and
            // current step 1. The Type values must survive the round trip as the same types.
            data.TutorialSteps.Add(new TutorialStep(typeof(Container), typeof(LastState), 3));
            data.TutorialSteps[0].DecrementRemainingSteps();
            data.Save(StorageType.Documents);

            var step = Assert.Single(TutorialData.Load(StorageType.Documents, TutorialData.GetName()).TutorialSteps);
            Assert.Equal(typeof(Container), step.SceneType);
            Assert.Equal(typeof(LastState), step.TutorialStateType);
            Assert.Equal(2, step.RemainingSteps);
            Assert.Equal(1, step.CurrentStep);
        }
    }
}
