/*
 * Eighty-one luxury items valued 0 to 80 purely by position, from LimitedEditionChampagneBottle to
 * CharityFund; the blank lines that split them into groups change no values, so each group's range
 * below follows from counting.
 */
namespace FootbalTycoon.Enums
{
    public enum LuxuryItemType
    {
        /// <summary>
        /// Group holding values 0 to 9.
        /// </summary>
        LimitedEditionChampagneBottle,
        RareWineBottle,
        OldWhiskeyBottle,
        AntiquePen,
        FineCognac,
        WineCollection,
        WineCellar,
        FineCubanCigars,
        HumidorRoom,
        DesignerWardrobe,

        /// <summary>
        /// Group holding values 10 to 21.
        /// </summary>
        HandCraftedFurniture,
        Jacuzzi,
        HomeTheater,
        HomeSPA,
        SwimmingPool,
        FamousPainting,
        FamousSculpture,
        GoldJewelry,
        DimondJewelry,
        GoldWatch,
        DiamondWatch,
        PlatinumWatch,

        /// <summary>
        /// Group holding values 22 to 31.
        /// </summary>
        RacingHorse,
        ClassicBike,
        Jetski,
        AmericanSportsCar,
        SmallPowerboat,
        GermanSportsCar,
        ItalianSportsCar,
        LuxuryYacht10m,
        LuxuryYacht25m,
        LuxuryMegayacht50m,

        /// <summary>
        /// Group holding values 32 to 39.
        /// </summary>
        GoldPlatedItalianSportsCar,
        CruiseShip,
        VIPMembersClubManhatten,
        VIPMembersClubLondon,
        GolfClubEntrance,
        Helicopter,
        PrivateJet,
        F1RacingCar,

        /// <summary>
        /// Group holding values 40 to 60.
        /// </summary>
        ThailandBungalow,
        MaldivesBeachHouse,
        BoraBoraHolidayLodge,
        BahamasResort,
        DubaiMansion,
        RomeMansion,
        ParisMansion,
        TelAvivMansion,
        HongKongMansion,
        SingaporeMansion,
        MunichMansion,
        LosAngelesMansion,
        GenevaMansion,
        MonacoMansion,
        TokyoMansion,
        NewYorkMansion,
        LondonMansion,
        ArtGallery,
        Nightclub,
        ChefRestaurant,
        HorseStable,

        /// <summary>
        /// Group holding values 61 to 66.
        /// </summary>
        Vineyard,
        GolfCourse,
        PrivateIsland10Acre,
        PrivateIsland15Acre,
        PrivateIsland30Acre,
        CaribbeanPrivateIsland50Acre,

        /// <summary>
        /// Group holding values 67 to 80; adding a member after CharityFund is the only change that
        /// keeps every existing value tied to the same item.
        /// </summary>
        HotelChain,
        F1Team,
        Newspaper,
        TVStation,
        OilCompany,
        Casino,
        InsuranceCompany,
        PrivateBank,
        TrustFund,
        NuclearBunker,
        OffshoreBank,
        DiamondMine,
        SpaceShuttle,
        CharityFund
    }
}
