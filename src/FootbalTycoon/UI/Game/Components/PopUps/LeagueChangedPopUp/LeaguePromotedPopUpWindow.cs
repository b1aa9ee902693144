/*
 * The league change window for promotion. Its text names the new, higher division.
 */
using FootbalTycoon.Enums;

namespace FootbalTycoon.UI.Game.Components.PopUps.LeagueChangedPopUp
{
    /// <summary>
    /// The club goes up to the next division.
    /// </summary>
    public sealed class LeaguePromotedPopUpWindow : LeagueChangedPopUpWindow
    {
        protected override string Caption => AppConfig.Texts.LeagueChangePopUps.PromotedCaption;

        protected override string ButtonText => AppConfig.Texts.LeagueChangePopUps.ExcellentButton;

        protected override string GetText(DivisionType newDivision)
        {
            // The division name comes from GetLeagueName and fills the promoted text format.
            return string.Format(AppConfig.Texts.LeagueChangePopUps.PromotedTextFormat, newDivision.GetLeagueName());
        }
    }
}
