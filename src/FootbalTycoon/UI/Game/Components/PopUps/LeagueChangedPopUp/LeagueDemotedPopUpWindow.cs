/*
 * The league change window for relegation. Its text names the new, lower division.
 */
using FootbalTycoon.Enums;

namespace FootbalTycoon.UI.Game.Components.PopUps.LeagueChangedPopUp
{
    /// <summary>
    /// The club goes down to the division below.
    /// </summary>
    public sealed class LeagueDemotedPopUpWindow : LeagueChangedPopUpWindow
    {
        protected override string Caption => AppConfig.Texts.LeagueChangePopUps.DemoteCaption;

        protected override string ButtonText => AppConfig.Texts.LeagueChangePopUps.OkButton;

        protected override string GetText(DivisionType newDivision)
        {
            // The division name comes from GetLeagueName and fills the demoted text format.
            return string.Format(AppConfig.Texts.LeagueChangePopUps.DemotedTextFormat, newDivision.GetLeagueName());
        }
    }
}
