/*
 * Points the tutorial at the first sponsor in the sponsors window once its table has produced a
 * visible cell. OnStart clears the target and starts scheduled updates. Each update polls the
 * table until a cell exists, caches the first sponsor's transform, and waits briefly. The next
 * update then shows the step and stops updating. A click saves one decremented step and finishes
 * the command.
 */
using SyroLio.Core;
using SyroLio.RTL;
using FootbalTycoon.Components;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Components.Notifications;
using FootbalTycoon.UI.Components.Table;
using FootbalTycoon.UI.Game.Components.Windows.SponsorsWindow;
using FootbalTycoon.UI.Game.Components.Windows.SponsorsWindow.SponsorsTable;
using FootbalTycoon.UI.Tutorial.Components;
using LinqTools;
using UnityEngine;

namespace FootbalTycoon.UI.Tutorial.States
{
    public class TutorialSponsorsWindowState : TutorialState<SponsorsWindowController>
    {
        /// <summary>
        /// Transform to highlight. Null means the table has not been searched yet, and OnStart
        /// resets it so that a restart searches again.
        /// </summary>
        private RectTransform _target;

        public TutorialSponsorsWindowState() : base()
        {}

        #region Overrides

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            _target = null;
            ScheduleUpdate();
        }

        protected override void OnReleaseResourcesWithModel()
        {
            base.OnReleaseResourcesWithModel();
            // Stops polling in case the state is released before a target is found.
            UnscheduleUpdate();
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.ButtonClicked -= OnTutorialVisualComponentClosed;
        }

        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();

            if(_target == null)
            {
                var firstVisibleCell = _targetController.Table.GetVisibleViewsList().FirstOrDefault();

                // The table may not have built its cells yet, so polling continues until one is
                // visible.
                if(firstVisibleCell == null)
                {
                    ScheduleUpdate();
                    return;
                }
                    
                // The cell is cast to the grouped sponsors cell type, and its first sponsor
                // becomes the target. The 0.02 second delay lets one more update pass before the
                // step is shown.
                _target = (firstVisibleCell as GroupedSponsorsCellController).Sponsors.FirstOrDefault().CachedTransform as RectTransform;
                ScheduleUpdate(0.02f);
                return;
            }

            var visualComponentParams = new TutorialVisualComponentParams(string.Format(AppConfig.Texts.Tutorial.StepSponsor),
                                                                          TextAnchor.LowerCenter,
                                                                          false,
                                                                          _target,
                                                                          new TutorialButtonParams(AppConfig.Texts.Tutorial.GotItText,
                                                                                                                 TutorialNextStepButtonPosition.Bottom,
                                                                                                                 false));
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.VisualizeStep(visualComponentParams);
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.ButtonClicked += OnTutorialVisualComponentClosed;
            // Stops the updates so the step is shown and the handler added only once.
            UnscheduleUpdate();
        }

        #endregion

        #region Methods

        private void OnTutorialVisualComponentClosed()
        {
            MonoSingleton<TutorialManager>.Instance.TutorialVisualComponent.ButtonClicked -= OnTutorialVisualComponentClosed;
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
            DecrementTutorialRemainingSteps();
            FinishCommand();
        }

        #endregion
    }
}
