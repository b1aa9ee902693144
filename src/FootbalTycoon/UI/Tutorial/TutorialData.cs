/*
 * Holds the saved tutorial progress as a JSON-serialized config with a list of steps. Each step
 * counts its remaining steps down while counting up the index of the step to show.
 */
using System;
using System.Collections.Generic;
using SyroLio.Data;
using SyroLio.Unity;
using UnityEngine;
using SyroLio.Core;

namespace FootbalTycoon.UI.Tutorial
{
    public class TutorialData : UnityConfig<TutorialData, SyroLio.Data.Serialization.JSonSerializationPolicy>
    {
        public List<TutorialStep> TutorialSteps = new List<TutorialStep>();
    }

    public class TutorialStep
    {
        public Type SceneType;
        public Type TutorialStateType;
        public int RemainingSteps;
        public int CurrentStep;

        public TutorialStep(Type sceneType, Type tutorialStateType, int totalSteps)
        {
            SceneType = sceneType;
            TutorialStateType = tutorialStateType;
            RemainingSteps = totalSteps;
            CurrentStep = 0;
        }

        /// <summary>
        /// Moves one step on. For example, from 17 remaining at index 0, one call gives 16
        /// remaining at index 1. No lower bound is applied, and callers compare the remaining count
        /// with zero.
        /// </summary>
        public void DecrementRemainingSteps()
        {
            RemainingSteps--;
            CurrentStep++;
        }
    }
}
