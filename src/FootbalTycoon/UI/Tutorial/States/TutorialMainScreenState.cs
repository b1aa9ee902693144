/*
 * Drives the multi-step tutorial over the main screen by picking a step from an index and showing
 * it through the tutorial manager's shared visual component. OnStart reads the starting index, and
 * ShowTutorialStep renders that step. A button click or a finished mini-game popup then moves on.
 * Each advance decrements the saved step counters through the base class and takes the next index
 * from the stored step, so the sequence follows the saved data rather than a local counter. When
 * no steps remain, the state finishes its command.
 */
using SyroLio.Core;
using SyroLio.RTL;
using FootbalTycoon.Components;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.MainScreen;
using FootbalTycoon.UI.Tutorial.Components;
using UnityEngine;

namespace FootbalTycoon.UI.Tutorial.States
{
    public sealed class TutorialMainScreenState : TutorialState<MainScreenController>
    {
        #region Fields

        /// <summary>
        /// Index of the step now shown. It selects a case in ShowTutorialStep and is overwritten
        /// from the stored step's CurrentStep after each advance.
        /// </summary>
        private int _currentStepIndex;

        #endregion

        #region Ctor

        public TutorialMainScreenState()
            : base()
        {}

        #endregion

        #region Overrides

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            // The third start argument carries the index to begin from, so a tutorial stopped at
            // step 5 resumes there. The cast fails if that argument is missing or is not a boxed
            // int.
            _currentStepIndex = (int)args[2];
            ShowTutorialStep();
        }

        protected override void OnReleaseResourcesWithModel()
        {
            base.OnReleaseResourcesWithModel();

            // Detaches the click handler so that a step still on screen when this state is
            // released no longer calls back into it.
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.ButtonClicked -= OnTutorialVisualComponentClosed;
        }

        #endregion

        #region Methods

        private void ShowTutorialStep()
        {
            // This stays empty for every step, so every next-step button gets an empty title.
            string nextStepButtonTitle = string.Empty;
            TutorialVisualComponentParams visualComponentParams = null;

            // Indices 0 to 16 are handled. Indices 11 and 13 open mini-game popups instead of
            // showing a text step.
            switch (_currentStepIndex)
            {
                case 0:
                    // The opening step anchors its text at the middle left, with the flag set and
                    // no highlight target. Steps 1 to 9 each point at one element of the target
                    // controller and anchor their text at the lower left.
                    visualComponentParams = new TutorialVisualComponentParams(string.Format(AppConfig.Texts.Tutorial.StepHome0), TextAnchor.MiddleLeft, true, null, new TutorialButtonParams(string.Empty, nextStepButtonTitle, TutorialNextStepButtonPosition.Bottom));
                    break;
                case 1:
                    visualComponentParams = new TutorialVisualComponentParams(string.Format(AppConfig.Texts.Tutorial.StepHome1), TextAnchor.LowerLeft, false, _targetController.Championship, new TutorialButtonParams(string.Empty, nextStepButtonTitle, TutorialNextStepButtonPosition.Bottom));
                    break;
                case 2:
                    visualComponentParams = new TutorialVisualComponentParams(string.Format(AppConfig.Texts.Tutorial.StepHome2), TextAnchor.LowerLeft, false, _targetController.Funds, new TutorialButtonParams(string.Empty, nextStepButtonTitle, TutorialNextStepButtonPosition.Bottom));
                    break;
                case 3:
                    visualComponentParams = new TutorialVisualComponentParams(string.Format(AppConfig.Texts.Tutorial.StepHome3), TextAnchor.LowerLeft, false, _targetController.Team, new TutorialButtonParams(string.Empty, nextStepButtonTitle, TutorialNextStepButtonPosition.Bottom));
                    break;
                case 4:
                    visualComponentParams = new TutorialVisualComponentParams(string.Format(AppConfig.Texts.Tutorial.StepHome4), TextAnchor.LowerLeft, false, _targetController.Transfer, new TutorialButtonParams(string.Empty, nextStepButtonTitle, TutorialNextStepButtonPosition.Bottom));
                    break;
                case 5:
                    visualComponentParams = new TutorialVisualComponentParams(string.Format(AppConfig.Texts.Tutorial.StepHome5), TextAnchor.LowerLeft, false, _targetController.Sponsors, new TutorialButtonParams(string.Empty, nextStepButtonTitle, TutorialNextStepButtonPosition.Bottom));
                    break;
                case 6:
                    visualComponentParams = new TutorialVisualComponentParams(string.Format(AppConfig.Texts.Tutorial.StepHome6), TextAnchor.LowerLeft, false, _targetController.StadiumFacilities, new TutorialButtonParams(string.Empty, nextStepButtonTitle, TutorialNextStepButtonPosition.Bottom));
                    break;
                case 7:
                    visualComponentParams = new TutorialVisualComponentParams(string.Format(AppConfig.Texts.Tutorial.StepHome7), TextAnchor.LowerLeft, false, _targetController.FansButton, new TutorialButtonParams(string.Empty, nextStepButtonTitle, TutorialNextStepButtonPosition.Bottom));
                    break;
                case 8:
                    visualComponentParams = new TutorialVisualComponentParams(string.Format(AppConfig.Texts.Tutorial.StepHome8), TextAnchor.LowerLeft, false, _targetController.FitnessButton, new TutorialButtonParams(string.Empty, nextStepButtonTitle, TutorialNextStepButtonPosition.Bottom));
                    break;
                case 9:
                    visualComponentParams = new TutorialVisualComponentParams(string.Format(AppConfig.Texts.Tutorial.StepHome9), TextAnchor.LowerLeft, false, _targetController.TutorialSkipToMatchBtn, new TutorialButtonParams(string.Empty, nextStepButtonTitle, TutorialNextStepButtonPosition.Bottom));
                    break;
                case 10:
                    // Step 10, like step 12, is a centered message with the flag set and no
                    // highlight target.
                    visualComponentParams = new TutorialVisualComponentParams(string.Format(AppConfig.Texts.Tutorial.StepHome10), TextAnchor.MiddleCenter, true, null, new TutorialButtonParams(string.Empty, nextStepButtonTitle, TutorialNextStepButtonPosition.Bottom));
                    break;
                case 11:
                    // Creates the shooting mini-game popup. Its finish event, not the visual
                    // component's button, advances the tutorial.
                    var shootingGameContainer = MonoSingleton<PopUpController>.Instance.CreatePopUp<TutorialStaticMiniGameWindowController>();
                    // The handler needs the popup's controller, so it is attached at once when the
                    // container is already loaded and otherwise from the container's Loaded
                    // callback.
                    if(shootingGameContainer.IsLoaded)
                    {
                        var controller = shootingGameContainer.PopUp as TutorialStaticMiniGameWindowController;
                        controller.OnFinished_Event += OnMiniGameComplete;
                    }
                    else
                    {
                        shootingGameContainer.Loaded += () =>
                        {
                            var controller = shootingGameContainer.PopUp as TutorialStaticMiniGameWindowController;
                            controller.OnFinished_Event += OnMiniGameComplete;
                        };
                    }
                    // Returns early, so no text step is visualized and no click handler is
                    // attached while the mini-game runs.
                    return;
                case 12:
                    visualComponentParams = new TutorialVisualComponentParams(string.Format(AppConfig.Texts.Tutorial.StepHome12), TextAnchor.MiddleCenter, true, null, new TutorialButtonParams(string.Empty, nextStepButtonTitle, TutorialNextStepButtonPosition.Bottom));
                    break;
                case 13:
                    // The running mini-game follows the same pattern and also advances through
                    // OnMiniGameComplete.
                    var runningGameContainer = MonoSingleton<PopUpController>.Instance.CreatePopUp<TutorialRunMiniGameWindowController>();
                    if (runningGameContainer.IsLoaded)
                    {
                        var controller = runningGameContainer.PopUp as TutorialRunMiniGameWindowController;
                        controller.OnFinished_Event += OnMiniGameComplete;
                    }
                    else
                    {
                        runningGameContainer.Loaded += () =>
                        {
                            var controller = runningGameContainer.PopUp as TutorialRunMiniGameWindowController;
                            controller.OnFinished_Event += OnMiniGameComplete;
                        };
                    }
                    return;
                case 14:
                    // Steps 14 to 16 pass an empty main text and hand the step text as a trailing
                    // argument. Each gets a labelled confirm button whose fourth flag is false.
                    visualComponentParams = new TutorialVisualComponentParams(string.Empty, TextAnchor.MiddleCenter, true, null, new TutorialButtonParams(AppConfig.Texts.Tutorial.OkText, nextStepButtonTitle, TutorialNextStepButtonPosition.Bottom, false), AppConfig.Texts.Tutorial.StepHome14);
                    break;
                case 15:
                    visualComponentParams = new TutorialVisualComponentParams(string.Empty, TextAnchor.MiddleCenter, true, null, new TutorialButtonParams(AppConfig.Texts.Tutorial.OkText, nextStepButtonTitle, TutorialNextStepButtonPosition.Bottom, false), AppConfig.Texts.Tutorial.StepHome15);
                    break;
                case 16:
                    visualComponentParams = new TutorialVisualComponentParams(string.Empty, TextAnchor.MiddleCenter, true, null, new TutorialButtonParams(AppConfig.Texts.Tutorial.ItSureIsText, nextStepButtonTitle, TutorialNextStepButtonPosition.Bottom, false), AppConfig.Texts.Tutorial.StepHome16);
                    break;
            }

            // Every case except the two mini-games reaches this point. The handler is added once
            // per shown step and removed on each click, so it does not stack across steps.
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.VisualizeStep(visualComponentParams);
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.ButtonClicked += OnTutorialVisualComponentClosed;
        }

        /// <summary>
        /// Advances the tutorial after the player clicks the step's button.
        /// </summary>
        private void OnTutorialVisualComponentClosed()
        {
            // Unsubscribing before ShowTutorialStep subscribes again keeps a single handler
            // attached.
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.ButtonClicked -= OnTutorialVisualComponentClosed;
            // Decrements and saves the step counters. For example, RemainingSteps 3 and
            // CurrentStep 14 become 2 and 15, so step 15 is shown next. From 1 and 16 they become
            // 0 and 17, and the tutorial finishes.
            TutorialStep nextStep = DecrementTutorialRemainingSteps();
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);

            if (nextStep.RemainingSteps > 0)
            {
                // Taking the index from the stored step keeps the screen in line with the saved
                // progress.
                _currentStepIndex = nextStep.CurrentStep;
                ShowTutorialStep();
            }
            else
            {
                FinishCommand();
            }
        }

        /// <summary>
        /// Advances the tutorial after a mini-game reports completion, closing its window first.
        /// Unlike the click path, this path plays no button sound.
        /// </summary>
        private void OnMiniGameComplete(TutorialMiniGameWindow window)
        {
            // Removes this handler so the window no longer reports to this state.
            window.OnFinished_Event -= OnMiniGameComplete;
            window.Close();
            TutorialStep nextStep = DecrementTutorialRemainingSteps();

            if (nextStep.RemainingSteps > 0)
            {
                _currentStepIndex = nextStep.CurrentStep;
                ShowTutorialStep();
            }
            else
            {
                FinishCommand();
            }
        }

        #endregion
    }
}
