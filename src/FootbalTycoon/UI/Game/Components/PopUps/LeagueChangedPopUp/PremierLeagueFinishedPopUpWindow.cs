using FootbalTycoon.Enums;

namespace FootbalTycoon.UI.Game.Components.PopUps.LeagueChangedPopUp
{
    /// <summary>
    /// The Premier season is over and the club stays in the Premier division.
    /// </summary>
    public sealed class PremierLeagueFinishedPopUpWindow : LeagueChangedPopUpWindow
    {
        protected override string Caption => AppConfig.Texts.LeagueChangePopUps.PromotedCaption;

        protected override string ButtonText => AppConfig.Texts.LeagueChangePopUps.OkButton;

        protected override string GetText(DivisionType newDivision)
        {
            return AppConfig.Texts.LeagueChangePopUps.PremierLeagueFinished;
        }
    }
}
