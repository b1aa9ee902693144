/*
 * Builds one transfer request when the model is created: the factory picks the player, draws a
 * percent between the configured bounds and derives the asking or offered price from the player's
 * price at that moment.
 */
using FootbalTycoon.Domain;
using FootbalTycoon.Services;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.Windows.TransferRequestWindow
{
    /// <summary>
    /// An offer to sell one of the team's players above his price, or to buy a scouted player
    /// below his; Percent is the difference.
    /// </summary>
    public sealed class TransferRequestWindowModel : Observable
    {
        public UserProfile UserProfile;
        public Team Team;
        public bool IsTransferOffer;
        public Player Player;
        public int Percent;
        public long Price;

        public static TransferRequestWindowModel CreateTransferRequestWindowModel(UserProfile userProfile, Team team,
            bool isTransferOffer)
        {
            var model = new TransferRequestWindowModel();
            model.UserProfile = userProfile;
            model.Team = team;
            model.IsTransferOffer = isTransferOffer;
            model.Player = isTransferOffer
                ? team.GetRandomPlayer()
                : ScoutingService.GetTransferMarketPlayer(userProfile.CurrentGameTime);
            // The same percent raises a sale price and lowers a purchase price.
            model.Percent = MathUtil.random(AppConfig.Team.TransferOfferMinPercent, AppConfig.Team.TransferOfferMaxPercent);
            // Integer arithmetic rounds the difference toward zero, e.g. a price of 1,050 at 10
            // percent gives 10,500 / 100 = 105, so a sale asks 1,155 and a purchase offers 945.
            var difference = model.Player.GetPrice() * model.Percent / 100;
            model.Price = model.Player.GetPrice() + (isTransferOffer ? difference : -difference);
            return model;
        }
    }
}
