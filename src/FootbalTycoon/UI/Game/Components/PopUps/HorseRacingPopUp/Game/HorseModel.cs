using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp.Game
{
    /// <summary>
    /// A horse in the race with its places, 1 being the leader: targetTh is the place it was last
    /// sent to, curTh the place it holds now.
    /// </summary>
    public class HorseModel : Observable
    {
        public Horse horse;
        public int targetTh;
        public int curTh;

        public HorseModel(Horse horse, int startPlace)
        {
            this.horse = horse;
            targetTh = startPlace;
            curTh = startPlace;
        }
    }
}
