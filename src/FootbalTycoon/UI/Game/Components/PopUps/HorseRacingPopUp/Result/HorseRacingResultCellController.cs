/*
 * Shows one horse's row in the race result: its name, plus, on a model change, its sprite, which
 * is loaded from Resources by the horse's name.
 */
using FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp.Game;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp.Result
{
    [ActivationWithModel]
    public class HorseRacingResultCellController : MGComponentWithModel<Horse>
    {
        [SerializeField]
        private Image _horseImage = default;
        [SerializeField]
        private Image _panelBackground = default;
        [SerializeField]
        private TextMeshProUGUI _placeText = default;
        [SerializeField]
        private TextMeshProUGUI _nameHorseText = default;


        protected override void OnApplyModel(Horse model) {
			if(model != null)
            {
                _nameHorseText.text = model.name;
			}
        }

        protected override void OnModelChanged(Horse model) {
            // The path ends with the horse name, so each horse needs a sprite of exactly that name
            // in that Resources folder.
            _horseImage.sprite = Resources.Load<Sprite>("Game/Components/PopUps/HorseRacingPopUp/Sprites/" + model.name);
   
            _nameHorseText.text = model.name;
        }
    }
}
