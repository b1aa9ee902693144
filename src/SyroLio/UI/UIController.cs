namespace SyroLio.UI
{
    /// <summary>
    /// Controller of a part of the UI, run with the strategy the UI manager chose for it.
    /// </summary>
    public abstract class UIController : MGComponent
    {
        #region Fields
        /// <summary>
        /// Null when no handler's factory gave a strategy for this controller.
        /// </summary>
        protected UIControllerStrategy _strategy;
        #endregion

        #region Internal Methods
        internal void SetStrategy(UIControllerStrategy strategy)
        {
            _strategy = strategy;
        }
        #endregion

        #region MGComponent Class Members
        protected override void OnStart()
        {
            base.OnStart();

            if (_strategy != null)
                _strategy.Start(this);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            if (_strategy != null)
                _strategy.Stop();
        }
        #endregion
    }

    /// <summary>
    /// Controller of a whole scene; UIManager.Load creates one per scene.
    /// </summary>
    public abstract class UISceneController : UIController
    {
    }
}
