using System;
using FootbalTycoon.Domain;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.PopUps.SellGameOfferPopUp
{
    /// <summary>
    /// An offer to lose the next match on purpose: Income is paid for it, or Fine is taken when
    /// caught. Both are shares of the money at the time of the offer (none in debt).
    /// </summary>
    public sealed class SellGameOfferPopUpModel : Observable
    {
        public UserProfile User;
        public Match Match;
        public long Income;
        public long Fine;

        public static SellGameOfferPopUpModel CreateSellGameOfferPopUpModel(UserProfile user, Match match)
        {
            var money = Math.Max(0, user.Money);
            return new SellGameOfferPopUpModel
            {
                User = user,
                Match = match,
                Income = (long) (money * AppConfig.Offers.SellGameOfferIncome),
                Fine = (long) (money * AppConfig.Offers.SellGameOfferFine)
            };
        }
    }
}
