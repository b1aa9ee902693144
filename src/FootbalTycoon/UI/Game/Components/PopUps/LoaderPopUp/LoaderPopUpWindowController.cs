using FootbalTycoon.UI.Components;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.PopUps.LoaderPopUp
{
    /// <summary>
    /// Loading overlay: once it is shown it runs the model's action; the caller closes it.
    /// </summary>
    public sealed class LoaderPopUpWindowController : PopUpWindowControllerWithModel<LoaderPopUpWindowModel>
    {
        private const float kShowDelay = 0.1f;

        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);

            // The model is kept here, since closing the loader clears it before a late action runs.
            var model = PopUpWindowModel;
            ExecuteAfterDelay(kShowDelay, () => model.OnShown.SafeInvoke());
        }

        protected override void OnPopUpWindowModelChanged(LoaderPopUpWindowModel model)
        {
        }

        protected override void OnAndroidBackButtonDown()
        {
        }
    }
}
