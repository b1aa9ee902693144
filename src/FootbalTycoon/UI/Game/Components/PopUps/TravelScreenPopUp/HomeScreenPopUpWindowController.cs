using FootbalTycoon.UI.Components;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.PopUps.TravelScreenPopUp
{
    /// <summary>
    /// The team arriving at its own stadium before a home match. Once it is over the team counts
    /// as traveled and the match chain goes on.
    /// </summary>
    public sealed class HomeScreenPopUpWindowController : PopUpWindowController
    {
        private const float kArrivalDuration = 3f;

        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);

            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.HomeStadium);
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.HomeCrowd);

            ExecuteAfterDelay(kArrivalDuration, Close);
        }

        protected override void OnAndroidBackButtonDown()
        {
        }

        protected override void CloseAndDisable()
        {
            base.CloseAndDisable();
            UpdatedAppModel.Instance.User.IsTraveled = true;
            MonoSingleton<MainSingletonController>.Instance.UpdateTime(UpdatedAppModel.Instance.User.CurrentGameTime);
        }
    }
}
