using FootbalTycoon.UI.Components;
using SyroLio.Core;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.PopUps.TravelScreenPopUp
{
    /// <summary>
    /// The trip to an away match, by air or by bus (args[0]) over one of three backgrounds
    /// (args[1], 1..3). Once the trip is over the team has traveled and the match chain goes on.
    /// </summary>
    public sealed class TravelScreenPopUpWindow : PopUpWindowController
    {
        private const float kTravelDuration = 3f;

        [SerializeField]
        private GameObject _airTravel;
        [SerializeField]
        private GameObject _busTravel;
        [SerializeField]
        private Image _background;
        [SerializeField]
        private Sprite[] _backgrounds;

        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);

            var type = (TypeTravel) args[0];
            _airTravel.SetActive(type == TypeTravel.Air);
            _busTravel.SetActive(type == TypeTravel.Bus);
            _background.sprite = _backgrounds[(int) args[1] - 1];

            if (type == TypeTravel.Air)
            {
                MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.AirPlane);
            }

            ExecuteAfterDelay(kTravelDuration, Close);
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
