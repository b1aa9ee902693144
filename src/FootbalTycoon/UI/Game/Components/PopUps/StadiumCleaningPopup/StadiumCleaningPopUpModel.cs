using System;
using FootbalTycoon.Domain;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.PopUps.StadiumCleaningPopup
{
    /// <summary>
    /// A cleaning offer: Price is a percent of the money (none in debt), NewFans the fans grown by
    /// the cleaning percent.
    /// </summary>
    public sealed class StadiumCleaningPopUpModel : Observable
    {
        public UserProfile UserProfile;
        public Fans Fans;
        public long Price;
        public int NewFans;

        public static StadiumCleaningPopUpModel CreateStadiumCleaningPopupModel(UserProfile userProfile, Fans fans)
        {
            var model = new StadiumCleaningPopUpModel();
            model.UserProfile = userProfile;
            model.Fans = fans;
            model.Price = Math.Max(0, userProfile.Money) * AppConfig.Offers.CleaningStadiumPrice / 100;
            model.NewFans = fans.Amount + fans.Amount * AppConfig.Offers.CleaningStadiumFansAmount / 100;
            return model;
        }
    }
}
