using System;
using FootbalTycoon.Domain;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.PopUps.UpgradedInternetPopUp
{
    /// <summary>
    /// A website offer: Price is a percent of the money (none in debt), NewFans the fans grown by
    /// the website percent.
    /// </summary>
    public sealed class UpgradedInternetPopUpModel : Observable
    {
        public UserProfile UserProfile;
        public Fans Fans;
        public long Price;
        public int NewFans;

        public static UpgradedInternetPopUpModel CreateUpgradedInternetPopUpModel(UserProfile userProfile, Fans fans)
        {
            var model = new UpgradedInternetPopUpModel();
            model.UserProfile = userProfile;
            model.Fans = fans;
            model.Price = Math.Max(0, userProfile.Money) * AppConfig.Offers.UpgradedInternetBalancePercent / 100;
            model.NewFans = fans.Amount + fans.Amount * AppConfig.Offers.UpgradedInternetFansPercent / 100;
            return model;
        }
    }
}
