using System.Collections.Generic;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp.HorseSelection
{
    /// <summary>
    /// The horses the player can bet on, in the order their cells show them.
    /// </summary>
    public class HorseSelectionPopUpModel : Observable
    {
        public List<Horse> horses;

        public HorseSelectionPopUpModel(List<Horse> horses)
        {
            this.horses = horses;
        }
    }
}
