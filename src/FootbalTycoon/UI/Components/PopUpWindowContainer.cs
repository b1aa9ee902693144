using System;
using SyroLio.Core;

namespace FootbalTycoon.UI.Components
{
    /// <summary>
    /// Handle of a window opened by the PopUpController.
    /// </summary>
    public sealed class PopUpWindowContainer
    {
        #region Public Events
        /// <summary>
        /// Occurs when the window finishes loading. Windows are created at once, so IsLoaded is
        /// already true when the container is handed out.
        /// </summary>
        public event Action Loaded;

        /// <summary>
        /// Occurs when the window has closed, after it left ActiveWindows and before
        /// PopUpController.PopUpClosed.
        /// </summary>
        public event Action<PopUpWindowController> Closed;
        #endregion

        #region Class constructors
        public PopUpWindowContainer(PopUpWindowController popUp)
        {
            PopUp = popUp;
        }
        #endregion

        #region Public Properties
        public PopUpWindowController PopUp { get; private set; }

        public bool IsLoaded
        {
            get { return PopUp != null; }
        }
        #endregion

        #region Internal Methods
        internal void OnPopUpClosed(PopUpWindowController popUp)
        {
            Closed.SafeInvoke(popUp);
        }
        #endregion
    }
}
