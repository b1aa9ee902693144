/*
 * Displays trainer text passed in by the caller.
 */
using SyroLio.UI;
using TMPro;
namespace FootbalTycoon.UI.Tutorial.Components {
    public class TutorialTrainerComponent : MGComponent {
        public TextMeshProUGUI Text;

        public void Set(string trainerText) {
            Text.text = trainerText;
        }
    }
}
