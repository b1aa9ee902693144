/*
 * Holds what a slide needs: its type, the user, team and player used in the texts, the Slide5
 * activation and the Slide9 division.
 */
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.Windows.SlidesWindow
{
    public class SlidesWindowModel : Observable
    {
        public NonFunctioningSlide Type;
        public UserProfile User;
        public Team Team;
        public Player Player;
        public FiveSlideActivation Activation;
        public DivisionType DivisionType;

        /// <summary>
        /// If left out, the defaults are no player, division D2 and Activation1; Slides 4, 5 (first
        /// two activations), 7 and 10 read Player, so they need one.
        /// </summary>
        public static SlidesWindowModel CreateSlidesWindowModel(NonFunctioningSlide type, UserProfile userProfile, Team team, Player player = null, DivisionType divisionType = DivisionType.D2, FiveSlideActivation activation = FiveSlideActivation.Activation1)
        {
            var model = new SlidesWindowModel();
            model.Type = type;
            model.User = userProfile;
            model.Team = team;
            model.Player = player;
            model.Activation = activation;
            model.DivisionType = divisionType;

            return model;
        }
    }
}
