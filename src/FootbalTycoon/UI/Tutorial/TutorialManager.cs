/*
 * Keeps per-screen tutorial progress, saved as JSON in Documents storage, and decides whether UI
 * controllers get a tutorial strategy factory. OnStart either builds fresh progress from the
 * built-in step list or loads saved progress and appends any steps it lacks. Callers look up a
 * step by its scene type. UpdateTutorialData saves the progress and, once no step has a count
 * left, sets TutorialFinished in the app model, after which GetStrategyFactory returns null.
 * CreateTutorialCanvas has to run before TutorialVisualComponent is first read, because the lazily
 * built visual is parented to that canvas.
 */
using FootbalTycoon.UI;
using FootbalTycoon.UI.Game.Components.MainScreen;
using FootbalTycoon.UI.Game.Components.Windows;
using FootbalTycoon.UI.Game.Components.Windows.FansWindow;
using FootbalTycoon.UI.Game.Components.Windows.LuxuryWindow;
using FootbalTycoon.UI.Game.Components.Windows.SponsorsWindow;
using FootbalTycoon.UI.Game.Components.Windows.StadiumFacilitiesWindow;
using FootbalTycoon.UI.Game.Components.Windows.TeamWindow;
using FootbalTycoon.UI.Tutorial;
using FootbalTycoon.UI.Tutorial.Components;
using FootbalTycoon.UI.Tutorial.States;
using JetBrains.Annotations;
using LinqTools;
using SyroLio.Core;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using SyroLio.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

namespace FootbalTycoon.UI.Tutorial
{
    [UsedImplicitly]
    public sealed class TutorialManager : MonoSingleton<TutorialManager>, UIManagerHandler, IStateMachineContainer
    {
        private TutorialVisualComponent _tutorialVisualComponent;

        /// <summary>
        /// Built-in template: each entry pairs a controller type with its tutorial state type and a
        /// starting count (17 for the main screen, 1 for each window). It is never put into Data
        /// itself; only copies are, so lowering counts in Data leaves this template unchanged.
        /// </summary>
        private readonly List<TutorialStep> _allSteps = new List<TutorialStep>
        {
            new TutorialStep(typeof(MainScreenController), typeof(TutorialMainScreenState), 17),
            new TutorialStep(typeof(FansWindowController), typeof(TutorialFansWindowState), 1),
            new TutorialStep(typeof(SponsorsWindowController), typeof(TutorialSponsorsWindowState), 1),
            new TutorialStep(typeof(StadiumFacilitiesWindowController), typeof(TutorialStadiumFacilitiesWindowState), 1),
            new TutorialStep(typeof(FacilityPurchaseWindowController), typeof(TutorialFacilityPurchaseWindowState), 1),
            new TutorialStep(typeof(StadiumFacilityDetailedInfoWindow), typeof(TutorialStadiumDetailedInfoWindowState), 1),
            new TutorialStep(typeof(LuxuryWindowController), typeof(TutorialLuxuryWindowState), 1),
            new TutorialStep(typeof(TeamWindowController), typeof(TutorialTeamWindowState), 1),
        };

        /// <summary>
        /// Saved progress. It is null until OnStart has run, and GetStep and UpdateTutorialData
        /// dereference it.
        /// </summary>
        public TutorialData Data;
        public StateMachine StateMachine;

        /// <summary>
        /// Set only by CreateTutorialCanvas and null before that call.
        /// </summary>
        public Canvas TutorialCanvas
        {
            get;
            private set;
        }

        public GameObject GameObject
        {
            get { return gameObject; }
        }

        /// <summary>
        /// Built on first read and parented with worldPositionStays false, so the prefab keeps its
        /// local layout under the canvas. It starts inactive, so showing it is up to the caller.
        /// </summary>
        public TutorialVisualComponent TutorialVisualComponent
        {
            get
            {
                if (_tutorialVisualComponent == null)
                {
                    _tutorialVisualComponent = PrefabFactory.CreateInstance<TutorialVisualComponent>();
                    _tutorialVisualComponent.transform.SetParent(TutorialCanvas.transform, false);
                    _tutorialVisualComponent.gameObject.SetActive(false);
                }

                return _tutorialVisualComponent;
            }
        }

        public TutorialManager()
        {
            // The state machine is built with this manager as its container, so it exists before
            // OnStart.
            StateMachine = new StateMachine(this);
        }

        public void Next(StateCommand previousState)
        {
        }

        protected override void OnStart()
        {
            base.OnStart();

            // A missing saved file, as on a first run, leads to fresh progress. Otherwise the
            // saved file is loaded and merged.
            if (!Config<TutorialData, JSonSerializationPolicy, UnityPathResolver, StorageType>.IsExists(StorageType.Documents, UnityConfig<TutorialData, JSonSerializationPolicy>.GetName()))
            {
                CreateTutorialData();
            }
            else
            {
                LoadTutorialData();
            }
        }

        public UIControllerStrategyFactory GetStrategyFactory()
        {
            // A null factory means controllers get no tutorial strategy once the app model marks
            // the tutorial finished.
            return IsTutorialFinished() ? null : new TutorialAppStrategyFactory();
        }

        /// <summary>
        /// Builds a second canvas that copies the source canvas's render mode, camera, scaler and
        /// raycaster settings, so tutorial UI scales and takes input like the game UI.
        /// </summary>
        public void CreateTutorialCanvas(Canvas sourceCanvas)
        {
            var sourceCanvasScaler = sourceCanvas.GetComponent<CanvasScaler>();
            var sourceRaycaster = sourceCanvas.GetComponent<GraphicRaycaster>();

            var tutorialCanvas = new GameObject("TutorialCanvas").AddComponent<Canvas>();
            var tutorialCanvasScaler = tutorialCanvas.gameObject.AddComponent<CanvasScaler>();
            var tutorialRaycaster = tutorialCanvas.gameObject.AddComponent<GraphicRaycaster>();

            tutorialCanvas.renderMode = sourceCanvas.renderMode;
            tutorialCanvas.worldCamera = sourceCanvas.worldCamera;
            // Draws above the source canvas. A source order of 0 gives the tutorial canvas 6.
            tutorialCanvas.sortingOrder = sourceCanvas.sortingOrder + 6;

            tutorialCanvasScaler.uiScaleMode = sourceCanvasScaler.uiScaleMode;
            tutorialCanvasScaler.referenceResolution = sourceCanvasScaler.referenceResolution;
            tutorialCanvasScaler.referenceResolution = sourceCanvasScaler.referenceResolution;
            tutorialCanvasScaler.referencePixelsPerUnit = sourceCanvasScaler.referencePixelsPerUnit;
            tutorialCanvasScaler.matchWidthOrHeight = sourceCanvasScaler.matchWidthOrHeight;

            tutorialRaycaster.ignoreReversedGraphics = sourceRaycaster.ignoreReversedGraphics;
            tutorialRaycaster.blockingObjects = sourceRaycaster.blockingObjects;

            TutorialCanvas = tutorialCanvas;
        }

        public TutorialStep GetStep(Type sceneType)
        {
            // Returns the default value when no saved step has that scene type.
            return Data.TutorialSteps.FirstOrDefault(ts => ts.SceneType == sceneType);
        }

        public void ResetTutorial()
        {
            // Overwrites saved progress with fresh template counts. It does not touch
            // TutorialFinished in the app model, so a finished tutorial still gets a null strategy
            // factory.
            CreateTutorialData();
        }

        public void UpdateTutorialData()
        {
            Data.Save(StorageType.Documents);

            // A step counts as done when its count is zero or below. Only when every saved step
            // qualifies is the finished flag set and the app model saved.
            if (Data.TutorialSteps.All(ts => ts.RemainingSteps <= 0))
            {
                MonoSingleton<AppController>.Instance.Model.TutorialFinished = true;
                MonoSingleton<AppController>.Instance.Model.Save();
            }
        }

        private bool IsTutorialFinished()
        {
            return MonoSingleton<AppController>.Instance.Model.TutorialFinished;
        }

        private void CreateTutorialData()
        {
            Data = new TutorialData();
            // Copies each template step, so later changes to Data's counts never reach _allSteps.
            Data.TutorialSteps.AddRange(_allSteps.Select(ts => new TutorialStep(ts.SceneType, ts.TutorialStateType, ts.RemainingSteps)));
            Data.Save(StorageType.Documents);
        }

        private void LoadTutorialData()
        {
            Data = Config<TutorialData, JSonSerializationPolicy, UnityPathResolver, StorageType>.Load(StorageType.Documents, UnityConfig<TutorialData, JSonSerializationPolicy>.GetName());

            var hasChange = false;

            //на будущее, если туториал обновиться, чтобы данные старого загруженного не слетели

            foreach (var step in _allSteps)
            {
                // Matches by tutorial state type, not scene type. Saved steps keep their counts,
                // and only template steps missing from the file are added with their starting
                // count. For example, a file with 7 of the 8 steps gains the eighth step with
                // count 1.
                if (Data.TutorialSteps.All(ts => ts.TutorialStateType != step.TutorialStateType))
                {
                    Data.TutorialSteps.Add(new TutorialStep(step.SceneType, step.TutorialStateType, step.RemainingSteps));
                    hasChange = true;
                }
            }

            // Writes the file again only when the merge added a step.
            if (hasChange)
            {
                Data.Save(StorageType.Documents);
            }
        }
    }
}
