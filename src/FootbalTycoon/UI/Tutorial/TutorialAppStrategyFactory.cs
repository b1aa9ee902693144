/*
 * Returns the tutorial game strategy for the game scene controller and null for every other
 * controller, without falling back to the default factory.
 */
using SyroLio.UI;
using FootbalTycoon.UI.Tutorial.Game;
using FootbalTycoon.UI.Game;

namespace FootbalTycoon.UI.Tutorial
{
    public sealed class TutorialAppStrategyFactory : DefaultAppStrategyFactory
    {
        public override UIControllerStrategy CreateStrategy(UIController controller)
        {
            var gameSceneController = controller as GameSceneController;

            if(gameSceneController != null)
            {
                return new TutorialGameStrategy();
            }

            return null;
        }
    }
}
