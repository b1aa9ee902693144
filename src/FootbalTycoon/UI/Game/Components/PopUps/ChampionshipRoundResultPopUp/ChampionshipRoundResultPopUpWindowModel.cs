/*
 * Holds the data the round results window shows: the team, the championship, and the one-based
 * number of the round just played.
 */
using FootbalTycoon.Domain;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.PopUps.ChampionshipRoundResultPopUp
{
    /// <summary>
    /// The round just played: Round is its one-based number, Championship's Rounds[Round - 1] it.
    /// </summary>
    public sealed class ChampionshipRoundResultPopUpWindowModel : Observable
    {
        public Team Team;
        public Championship Championship;
        public int Round;

        /// <summary>
        /// Round is copied from CurrentRound when the model is created, so later changes to
        /// CurrentRound do not move it.
        /// </summary>
        public static ChampionshipRoundResultPopUpWindowModel CreateChampionshipRoundResultPopUpWindowModel(Team team,
            Championship championship)
        {
            return new ChampionshipRoundResultPopUpWindowModel
            {
                Team = team,
                Championship = championship,
                Round = championship.CurrentRound
            };
        }
    }
}
