using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components;

namespace FootbalTycoon.UI.Game.Components.PopUps.LeagueChangedPopUp
{
    /// <summary>
    /// End of a league season: args[0] is the finished league's LadderTabModel, args[1] the
    /// division of the next season. Closing it ends the match chain, so time runs again.
    /// </summary>
    public abstract class LeagueChangedPopUpWindow : MessagePopUpWindowController
    {
        protected abstract string Caption { get; }

        protected abstract string ButtonText { get; }

        protected abstract string GetText(DivisionType newDivision);

        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);
            _caption.text = Caption;
            _text.text = GetText((DivisionType) args[1]);
            _okButtonText.text = ButtonText;
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            UpdatedAppModel.Instance.User.TimeFrozen = false;
        }
    }
}
