using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.GameDisqualificationPopUp
{
    /// <summary>
    /// Tells that the match was lost for lack of players; args[0] is the MainSingletonController,
    /// which shows the round's results once this closes.
    /// </summary>
    public sealed class GameDisqualificationPopUpWindowController : PopUpWindowController
    {
        [SerializeField]
        private TextMeshProUGUI _caption;
        [SerializeField]
        private TextMeshProUGUI _text;
        [SerializeField]
        private ExtendedButton _button;
        [SerializeField]
        private TextMeshProUGUI _buttonText;

        private MainSingletonController _mainSingletonController;

        protected override void OnStart()
        {
            base.OnStart();
            _button.PointerClick.AddListener(OnButtonClicked);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _button.PointerClick.RemoveListener(OnButtonClicked);
        }

        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);
            _mainSingletonController = (MainSingletonController) args[0];
            _caption.text = AppConfig.Texts.GameDisqualificationPopUpWindow.Caption;
            _text.text = AppConfig.Texts.GameDisqualificationPopUpWindow.Text;
            _buttonText.text = AppConfig.Texts.GameDisqualificationPopUpWindow.Button;
        }

        protected override void CloseAndDisable()
        {
            base.CloseAndDisable();
            _mainSingletonController.ShowMatchResultsWindows();
        }

        private void OnButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
            Close();
        }
    }
}
