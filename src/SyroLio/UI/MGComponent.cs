using SyroLio.Core;

namespace SyroLio.UI
{
    /// <summary>
    /// Base of the UI components: subclasses set themselves up in OnStart and update in OnUpdate
    /// rather than in Unity's Start and Update.
    /// </summary>
    public abstract class MGComponent : MGScheduledMonoBehaviour
    {
        #region MGMonoBehaviour Class Members
        protected sealed override void Start()
        {
            base.Start();
            OnStart();
        }
        #endregion

        #region Virtual Methods
        /// <summary>
        /// Called once, on the first frame the component is active.
        /// </summary>
        protected virtual void OnStart()
        {
        }
        #endregion
    }
}
