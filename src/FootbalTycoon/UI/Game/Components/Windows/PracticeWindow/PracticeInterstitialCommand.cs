/*
 * Command on the practice window that finishes at once with true when
 * PracticeInterstitialGracePeriod is zero or less, and otherwise schedules an update after one
 * second.
 */
using SyroLio.Core;
using Stores;
using FootbalTycoon.Audio;

namespace FootbalTycoon.UI.Game.Components.Windows.PracticeWindow
{
    public sealed class PracticeInterstitialCommand : StateWithTypeCommand<PracticeWindowController>
    {
        public PracticeInterstitialCommand()
        {

        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            if (UpdatedAppModel.Instance.PracticeInterstitialGracePeriod > 0)
                ScheduleUpdate(1f, true);
            else
                FinishCommand(true);
        }

        /// <summary>
        /// Adds nothing to the base, so in the grace-period branch this class finishes the command
        /// only through the handlers below.
        /// </summary>
        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();

        }

        protected override void OnReleaseResourcesWithModel()
        {
            base.OnReleaseResourcesWithModel();
        }

        /// <summary>
        /// Each of the three handlers resumes the music and finishes the command with true, so all
        /// three end it the same way.
        /// </summary>
        private void AdMobController_Instance_InterstitialAdClosed()
        {
            SoundManager.Instance.ContinueMusic();
            FinishCommand(true);

        }
        private void AdMobController_Instance_InterstitialAdFailedToLoad()
        {
            SoundManager.Instance.ContinueMusic();
            FinishCommand(true);

        }

        private void AdMobController_Instance_InterstitialAdClicked()
        {
            SoundManager.Instance.ContinueMusic();
            FinishCommand(true);

        }
    }
}
