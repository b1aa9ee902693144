using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.LeagueChangedPopUp
{
    /// <summary>
    /// End of a league season: args[0] is the finished league's LadderTabModel, args[1] the
    /// division of the next season. Closing it ends the match chain, so time runs again.
    /// </summary>
    public abstract class LeagueChangedPopUpWindow : PopUpWindowController
    {
        [SerializeField]
        private TextMeshProUGUI _caption;
        [SerializeField]
        private TextMeshProUGUI _text;
        [SerializeField]
        private ExtendedButton _button;
        [SerializeField]
        private TextMeshProUGUI _buttonText;

        protected abstract string Caption { get; }

        protected abstract string ButtonText { get; }

        protected abstract string GetText(DivisionType newDivision);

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
            _caption.text = Caption;
            _text.text = GetText((DivisionType) args[1]);
            _buttonText.text = ButtonText;
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            UpdatedAppModel.Instance.User.TimeFrozen = false;
        }

        private void OnButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            Close();
        }
    }
}
