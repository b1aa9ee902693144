using SyroLio.UI;

namespace FootbalTycoon.UI
{
    /// <summary>
    /// Gives no strategy: controllers run on their own unless a derived factory says otherwise.
    /// </summary>
    public class DefaultAppStrategyFactory : UIControllerStrategyFactory
    {
        public virtual UIControllerStrategy CreateStrategy(UIController controller)
        {
            return null;
        }
    }
}
