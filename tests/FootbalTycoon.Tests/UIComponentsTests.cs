/*
 * Checks the long-press button and the Android back key handling on bare game objects. The
 * constructor resets the engine loop so each test starts from a clean frame clock. Each test steps
 * one frame after setup so the components are ready before any input arrives.
 */
using System.Collections.Generic;
using FootbalTycoon.UI.Components;
using UnityEngine;
using Xunit;

namespace FootbalTycoon.Tests
{
    public sealed class UIComponentsTests
    {
        public UIComponentsTests()
        {
            EngineLoop.Reset();
        }

        [Fact]
        public void LongPressFiresOnceAndSwallowsItsClick()
        {
            var button = new GameObject("Button").AddComponent<ExtendedLongPressButton>();
            int clicks = 0, longPresses = 0;
            button.PointerClick.AddListener(() => clicks++);
            button.LongPress.AddListener(() => longPresses++);
            EngineLoop.Step(EngineLoop.FrameTime);

            // The tap gives one click. The one-second press that follows fires the long press, and
            // its release must not add a second click.
            TouchScreen.Tap(button.gameObject);
            TouchScreen.Press(button.gameObject, Vector2.zero);
            EngineLoop.Run(1);
            TouchScreen.Release(null);

            Assert.Equal(1, clicks);
            Assert.Equal(1, longPresses);
        }

        [Fact]
        public void AClickAfterALongPressWhoseEventWasTurnedOffIsNotSwallowed()
        {
            var button = new GameObject("Button").AddComponent<ExtendedLongPressButton>();
            int clicks = 0;
            button.PointerClick.AddListener(() => clicks++);
            EngineLoop.Step(EngineLoop.FrameTime);

            TouchScreen.Press(button.gameObject, Vector2.zero);
            EngineLoop.Run(1);
            TouchScreen.Release(null);
            // The press above adds no click. With long-press events then turned off, the later tap
            // must not be swallowed, so clicks ends at 1.
            button.SetEnabledEvents(false, ButtonEventType.LongPress);
            TouchScreen.Tap(button.gameObject);

            Assert.Equal(1, clicks);
        }

        [Fact]
        public void BackKeyRunsOnlyTheLastHandler()
        {
            var calls = new List<string>();
            AndroidBackButtonController.Instance.AddHandler(() => calls.Add("first"));
            AndroidBackButtonController.Instance.AddHandler(() => calls.Add("second"));
            EngineLoop.Step(EngineLoop.FrameTime);

            // The console's back command stands in for the key. The next frame handles it, and
            // only the handler added last runs.
            ConsoleScreen.Execute("back");
            EngineLoop.Step(EngineLoop.FrameTime);

            Assert.Equal(new[] { "second" }, calls);
        }
    }
}
