/*
 * Lists game boosts with a GameBoost attribute whose first argument is isHomeItem and second the
 * tier from 1 to 4. The eleven in the free region have false, the eleven in the premium region
 * true. Per tier the free ones count 2, 3, 3, 3 and the premium ones 2, 2, 4, 3.
 */
namespace FootbalTycoon.Enums
{
    public enum GameBoostType
    {
        #region free boosts

        [GameBoost(false, 1)] FiveStarHotelRoyalSuits,
        [GameBoost(false, 1)] CelebritiesParty,
        [GameBoost(false, 2)] VIPPrivateJet,
        [GameBoost(false, 2)] FirstClassFlight,
        [GameBoost(false, 2)] VegasTrip,
        [GameBoost(false, 3)] VIPBus,
        [GameBoost(false, 3)] LuxuriousVan,
        [GameBoost(false, 3)] ClothingBonus,
        [GameBoost(false, 4)] WelcomeParty,
        [GameBoost(false, 4)] ChefsRestaurant,
        [GameBoost(false, 4)] SpaTreatment,


        #endregion

        #region premium boosts

        [GameBoost(true, 1)] BonusPlan,
        [GameBoost(true, 1)] LuxuryYachtGiveaway,
        [GameBoost(true, 2)] ExoticVacation,
        [GameBoost(true, 2)] LuxuryCarGiveaway,
        [GameBoost(true, 3)] LimoServices,
        [GameBoost(true, 3)] PersonalMasseuse,
        [GameBoost(true, 3)] CasinoVisit,
        [GameBoost(true, 3)] LuxuryClothingGiveaway,
        [GameBoost(true, 4)] SpaHotel,
        [GameBoost(true, 4)] LifeCoach,
        [GameBoost(true, 4)] StripClubVisitHome

        #endregion
    }
}
