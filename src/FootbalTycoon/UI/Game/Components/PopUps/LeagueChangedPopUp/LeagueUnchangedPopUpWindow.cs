/*
 * The league change window for staying put. Its text names the division the club keeps.
 */
using FootbalTycoon.Enums;

namespace FootbalTycoon.UI.Game.Components.PopUps.LeagueChangedPopUp
{
    /// <summary>
    /// The club plays the next season in the same division.
    /// </summary>
    public sealed class LeagueUnchangedPopUpWindow : LeagueChangedPopUpWindow
    {
        protected override string Caption => AppConfig.Texts.LeagueChangePopUps.UnchangedCaption;

        protected override string ButtonText => AppConfig.Texts.LeagueChangePopUps.OkButton;

        protected override string GetText(DivisionType newDivision)
        {
            // The division name comes from GetLeagueName and fills the unchanged text format.
            return string.Format(AppConfig.Texts.LeagueChangePopUps.UnchangedTextFormat, newDivision.GetLeagueName());
        }
    }
}
