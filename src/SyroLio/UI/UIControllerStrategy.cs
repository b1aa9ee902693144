namespace SyroLio.UI
{
    /// <summary>
    /// Behaviour added to a controller from outside, started and stopped with it.
    /// </summary>
    public abstract class UIControllerStrategy
    {
        #region Properties
        protected UIController Controller { get; private set; }
        #endregion

        #region Internal Methods
        internal void Start(UIController controller)
        {
            Controller = controller;
            OnStart();
        }

        internal void Stop()
        {
            OnStop();
        }
        #endregion

        #region Virtual Methods
        /// <summary>
        /// Calls when the controller starts
        /// </summary>
        protected virtual void OnStart()
        {
        }

        /// <summary>
        /// Calls when the controller releases its resources
        /// </summary>
        protected virtual void OnStop()
        {
        }
        #endregion
    }

    /// <summary>
    /// Gives the strategy for a controller, or null for none.
    /// </summary>
    public interface UIControllerStrategyFactory
    {
        UIControllerStrategy CreateStrategy(UIController controller);
    }

    /// <summary>
    /// Supplies strategy factories to the UI manager.
    /// </summary>
    public interface UIManagerHandler
    {
        /// <summary>
        /// Null while the handler has no strategies to give.
        /// </summary>
        UIControllerStrategyFactory GetStrategyFactory();
    }
}
