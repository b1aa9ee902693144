using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp
{
    /// <summary>
    /// A race horse; betCost is set from the player's money each time the race opens.
    /// </summary>
    public class Horse : Observable
    {
        public string name;
        public int betCost;
        public int chanceWin;
        public int winPercent;
    }
}
