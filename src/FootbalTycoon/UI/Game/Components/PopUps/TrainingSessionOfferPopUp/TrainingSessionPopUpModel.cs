using System;
using FootbalTycoon.Domain;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.PopUps.TrainingSessionOfferPopUp
{
    /// <summary>
    /// An open training for the fans: Price is a share of the money (none in debt), NewFans the
    /// fans grown by the fans' growth rate.
    /// </summary>
    public sealed class TrainingSessionPopUpModel : Observable
    {
        public UserProfile User;
        public Fans Fans;
        public long Price;
        public int NewFans;

        public static TrainingSessionPopUpModel CreateTrainingSessionPopUpModel(UserProfile user, Fans fans)
        {
            return new TrainingSessionPopUpModel
            {
                User = user,
                Fans = fans,
                Price = (long) (Math.Max(0, user.Money) * AppConfig.Offers.TrainingOfferCost),
                NewFans = fans.Amount + (int) (fans.Amount * AppConfig.Fans.FansGrowthRate)
            };
        }
    }
}
