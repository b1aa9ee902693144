using System;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.PopUps.LoaderPopUp
{
    /// <summary>
    /// The action the loader runs once it is on screen.
    /// </summary>
    public sealed class LoaderPopUpWindowModel : Observable
    {
        public Action OnShown;

        public static LoaderPopUpWindowModel CreateLoaderPopUpWindowModel(Action onShown)
        {
            return new LoaderPopUpWindowModel { OnShown = onShown };
        }
    }
}
