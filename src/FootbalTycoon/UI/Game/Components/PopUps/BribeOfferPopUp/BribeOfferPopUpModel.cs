using System;
using FootbalTycoon.Domain;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.PopUps.BribeOfferPopUp
{
    /// <summary>
    /// A bribe: Amount is a share of the money (none in debt), FansLost a share of the fans.
    /// </summary>
    public sealed class BribeOfferPopUpModel : Observable
    {
        public UserProfile UserProfile;
        public Fans Fans;
        public long Amount;
        public int FansLost;

        public static BribeOfferPopUpModel CreateBribeOfferPopUpModel(UserProfile userProfile, Fans fans)
        {
            var model = new BribeOfferPopUpModel();
            model.UserProfile = userProfile;
            model.Fans = fans;
            model.Amount = (long) (Math.Max(0, userProfile.Money) * AppConfig.Offers.BribeOfferIncome);
            model.FansLost = (int) (fans.Amount * AppConfig.Offers.BribeOfferFansAmountModifier);
            return model;
        }
    }
}
