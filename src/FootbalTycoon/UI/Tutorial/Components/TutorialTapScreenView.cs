/*
 * Shows the localized "tap the screen" prompt when the component starts.
 */
using SyroLio.UI;
using UnityEngine.UI;
namespace FootbalTycoon.UI.Tutorial.Components
{
    public class TutorialTapScreenView : MGComponent
    {
        public Text Text;
        protected override void OnStart()
        {
            base.OnStart();
            Text.text = AppConfig.Texts.Tutorial.TapTheScreen;
        }
    }
}
