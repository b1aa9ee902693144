using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp.Game
{
    /// <summary>
    /// One horse on the track; the race moves its transform.
    /// </summary>
    public class HorseComponent : MGComponentWithModel<HorseModel>
    {
        [SerializeField]
        private Image _horseImage = default;

        protected override void OnModelChanged(HorseModel model)
        {
            _horseImage.sprite = Resources.Load<Sprite>("Game/Components/PopUps/HorseRacingPopUp/Sprites/" + model.horse.name);
        }
    }
}
