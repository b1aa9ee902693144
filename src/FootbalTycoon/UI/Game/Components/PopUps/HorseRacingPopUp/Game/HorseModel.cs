using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp.Game
{
    /// <summary>
    /// A horse in the race with its places, 1 being the leader: targetPlace is the place it was last
    /// sent to, currentPlace the place it holds now.
    /// </summary>
    public class HorseModel : Observable
    {
        public Horse horse;
        public int targetPlace;
        public int currentPlace;

        public HorseModel(Horse horse, int startPlace)
        {
            this.horse = horse;
            targetPlace = startPlace;
            currentPlace = startPlace;
        }
    }
}
