/*
 * Holds the race input: the field of horses, paired by index with the scene horses, and the horse
 * bet on, which the race matches by name.
 */
using System.Collections.Generic;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp.Game
{ 
    public class HorseRacingGamePopUpModel : Observable
    {
        public List<Horse> horses;
        public Horse playerHorse;

        public HorseRacingGamePopUpModel(List<Horse> horses, Horse playerHorse)
        {
            this.horses = horses;
            this.playerHorse = playerHorse;
        }
    }     
}
