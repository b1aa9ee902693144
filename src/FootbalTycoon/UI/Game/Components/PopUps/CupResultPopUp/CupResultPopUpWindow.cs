using FootbalTycoon.UI.Components;

namespace FootbalTycoon.UI.Game.Components.PopUps.CupResultPopUp
{
    /// <summary>
    /// End of a cup; args[0] is the finished cup's CupWindowModel. Closing it ends the match
    /// chain, so time runs again.
    /// </summary>
    public abstract class CupResultPopUpWindow : MessagePopUpWindowController
    {
        protected abstract string Caption { get; }

        protected abstract string Text { get; }

        protected abstract string ButtonText { get; }

        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);
            _caption.text = Caption;
            _text.text = Text;
            _okButtonText.text = ButtonText;
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            UpdatedAppModel.Instance.User.TimeFrozen = false;
        }
    }
}
