/*
 * Supplies default data for a 30-level popularity ladder and a catalog of luxury items, held as
 * dictionary field initializers on a config type built on UnityConfig with a JSON serialization
 * policy. Each popularity level maps to a ConfigPopularityInfo, and each listed LuxuryItemType
 * maps to a ConfigLuxuryItemInfo holding a price and a popularity value. Nothing here computes
 * anything: both tables and both holder classes are filled only by constructors and collection
 * initializers, so every value a reader sees is the literal written below.
 */
using System.Collections.Generic;
using UnityEngine;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using FootbalTycoon.Enums;

namespace FootbalTycoon.Configs
{
    /// <summary>
    /// The class declares no methods of its own, so any loading or saving comes from its
    /// UnityConfig base. Each new instance starts with the field values below.
    /// </summary>
    public class LuxuryConfig : UnityConfig<LuxuryConfig, JSonSerializationPolicy>
    {
        public const string FILE_URL = "https://www.dropbox.com/s/exampleshare02/LuxuryConfig.json?dl=1";

        #region Popularity

        /// <summary>
        /// Matches the highest key in PopularityInfoByLevel, whose keys run 1 through 30 with no
        /// gaps. Changing one without the other leaves levels with no entry, or entries beyond the
        /// maximum.
        /// </summary>
        public int MaxPopularityLevel = 30;
        
        /// <summary>
        /// CumulativeChance and CumulativeMoneyTapBonus grow by a fixed step per level, reaching 87
        /// and 58 at level 30. PopularityRequirement steps by 1,000 up to 10,000 at level 10, stays
        /// at 10,000 through level 13, then climbs unevenly to 350,000 at level 29. The last level,
        /// 30, holds 0. Several levels share a requirement: levels 15 to 17 all hold 20,000, and
        /// levels 18 and 19 both hold 25,000. A repeated key in this initializer makes the
        /// dictionary's Add throw ArgumentException when the config is constructed.
        /// </summary>
        public Dictionary<int, ConfigPopularityInfo> PopularityInfoByLevel = new Dictionary<int, ConfigPopularityInfo>()
        {
            {1, new ConfigPopularityInfo(popularityRequirement: 1_000, cumulativeChance: 0f, cumulativeMoneyTapBonus: 0f)},
            {2, new ConfigPopularityInfo(popularityRequirement: 2_000, cumulativeChance: 3f, cumulativeMoneyTapBonus: 2f)},
            {3, new ConfigPopularityInfo(popularityRequirement: 3_000, cumulativeChance: 6f, cumulativeMoneyTapBonus: 4f)},
            {4, new ConfigPopularityInfo(popularityRequirement: 4_000, cumulativeChance: 9f, cumulativeMoneyTapBonus: 6f)},
            {5, new ConfigPopularityInfo(popularityRequirement: 5_000, cumulativeChance: 12f, cumulativeMoneyTapBonus: 8f)},
            {6, new ConfigPopularityInfo(popularityRequirement: 6_000, cumulativeChance: 15f, cumulativeMoneyTapBonus: 10f)},
            {7, new ConfigPopularityInfo(popularityRequirement: 7_000, cumulativeChance: 18f, cumulativeMoneyTapBonus: 12f)},
            {8, new ConfigPopularityInfo(popularityRequirement: 8_000, cumulativeChance: 21f, cumulativeMoneyTapBonus: 14f)},
            {9, new ConfigPopularityInfo(popularityRequirement: 9_000, cumulativeChance: 24f, cumulativeMoneyTapBonus: 16f)},
            {10, new ConfigPopularityInfo(popularityRequirement: 10_000, cumulativeChance: 27f, cumulativeMoneyTapBonus: 18f)},
            {11, new ConfigPopularityInfo(popularityRequirement: 10_000, cumulativeChance: 30f, cumulativeMoneyTapBonus: 20f)},
            {12, new ConfigPopularityInfo(popularityRequirement: 10_000, cumulativeChance: 33f, cumulativeMoneyTapBonus: 22f)},
            {13, new ConfigPopularityInfo(popularityRequirement: 10_000, cumulativeChance: 36f, cumulativeMoneyTapBonus: 24f)},
            {14, new ConfigPopularityInfo(popularityRequirement: 15_000, cumulativeChance: 39f, cumulativeMoneyTapBonus: 26f)},
            {15, new ConfigPopularityInfo(popularityRequirement: 20_000, cumulativeChance: 42f, cumulativeMoneyTapBonus: 28f)},
            {16, new ConfigPopularityInfo(popularityRequirement: 20_000, cumulativeChance: 45f, cumulativeMoneyTapBonus: 30f)},
            {17, new ConfigPopularityInfo(popularityRequirement: 20_000, cumulativeChance: 48f, cumulativeMoneyTapBonus: 32f)},
            {18, new ConfigPopularityInfo(popularityRequirement: 25_000, cumulativeChance: 51f, cumulativeMoneyTapBonus: 34f)},
            {19, new ConfigPopularityInfo(popularityRequirement: 25_000, cumulativeChance: 54f, cumulativeMoneyTapBonus: 36f)},
            {20, new ConfigPopularityInfo(popularityRequirement: 50_000, cumulativeChance: 57f, cumulativeMoneyTapBonus: 38f)},
            {21, new ConfigPopularityInfo(popularityRequirement: 75_000, cumulativeChance: 60f, cumulativeMoneyTapBonus: 40f)},
            {22, new ConfigPopularityInfo(popularityRequirement: 100_000, cumulativeChance: 63f, cumulativeMoneyTapBonus: 42f)},
            {23, new ConfigPopularityInfo(popularityRequirement: 125_000, cumulativeChance: 66f, cumulativeMoneyTapBonus: 44f)},
            {24, new ConfigPopularityInfo(popularityRequirement: 150_000, cumulativeChance: 69f, cumulativeMoneyTapBonus: 46f)},
            {25, new ConfigPopularityInfo(popularityRequirement: 190_000, cumulativeChance: 72f, cumulativeMoneyTapBonus: 48f)},
            {26, new ConfigPopularityInfo(popularityRequirement: 200_000, cumulativeChance: 75f, cumulativeMoneyTapBonus: 50f)},
            {27, new ConfigPopularityInfo(popularityRequirement: 250_000, cumulativeChance: 78f, cumulativeMoneyTapBonus: 52f)},
            {28, new ConfigPopularityInfo(popularityRequirement: 300_000, cumulativeChance: 81f, cumulativeMoneyTapBonus: 54f)},
            {29, new ConfigPopularityInfo(popularityRequirement: 350_000, cumulativeChance: 84f, cumulativeMoneyTapBonus: 56f)},
            {30, new ConfigPopularityInfo(popularityRequirement: 0, cumulativeChance: 87f, cumulativeMoneyTapBonus: 58f)},
        };

        #endregion

        #region Luxury Items        
        
        /// <summary>
        /// The 81 entries are ordered so that Price and Popularity both increase at every step,
        /// from 500 and 52 for the champagne bottle to 66,618,564,200 and 200,188 for the charity
        /// fund. After the first dozen items, each price is roughly 1.27 times the one before and
        /// each popularity roughly 1.11 times. For example, 52,455,562,400 × 1.27 ≈ 66,618,564,200
        /// and 180,350 × 1.11 ≈ 200,188. As a result, price per point of popularity grows from
        /// under 10 (500 / 52) to over 330,000 at the top. A repeated enum key would make
        /// construction throw.
        /// </summary>
        public Dictionary<LuxuryItemType, ConfigLuxuryItemInfo> LuxuryItemInfoByType = new Dictionary<LuxuryItemType, ConfigLuxuryItemInfo>()
        {
            {LuxuryItemType.LimitedEditionChampagneBottle, new ConfigLuxuryItemInfo(price: 500, popularity: 52)},
            {LuxuryItemType.RareWineBottle, new ConfigLuxuryItemInfo(price: 600, popularity: 57)},
            {LuxuryItemType.OldWhiskeyBottle, new ConfigLuxuryItemInfo(price: 700, popularity: 63)},
            {LuxuryItemType.AntiquePen, new ConfigLuxuryItemInfo(price: 800, popularity: 69)},
            {LuxuryItemType.FineCognac, new ConfigLuxuryItemInfo(price: 1_000, popularity: 76)},
            {LuxuryItemType.WineCollection, new ConfigLuxuryItemInfo(price: 1_200, popularity: 84)},
            {LuxuryItemType.WineCellar, new ConfigLuxuryItemInfo(price: 1_500, popularity: 93)},
            {LuxuryItemType.FineCubanCigars, new ConfigLuxuryItemInfo(price: 1_900, popularity: 103)},
            {LuxuryItemType.HumidorRoom, new ConfigLuxuryItemInfo(price: 2_400, popularity: 114)},
            {LuxuryItemType.DesignerWardrobe, new ConfigLuxuryItemInfo(price: 3_000, popularity: 126)},
            {LuxuryItemType.HandCraftedFurniture, new ConfigLuxuryItemInfo(price: 3_800, popularity: 139)},
            {LuxuryItemType.Jacuzzi, new ConfigLuxuryItemInfo(price: 4_800, popularity: 154)},
            {LuxuryItemType.HomeTheater, new ConfigLuxuryItemInfo(price: 6_000, popularity: 170)},
            {LuxuryItemType.HomeSPA, new ConfigLuxuryItemInfo(price: 7_600, popularity: 188)},
            {LuxuryItemType.SwimmingPool, new ConfigLuxuryItemInfo(price: 9_600, popularity: 208)},
            {LuxuryItemType.FamousPainting, new ConfigLuxuryItemInfo(price: 12_100, popularity: 230)},
            {LuxuryItemType.FamousSculpture, new ConfigLuxuryItemInfo(price: 15_300, popularity: 255)},
            {LuxuryItemType.GoldJewelry, new ConfigLuxuryItemInfo(price: 19_400, popularity: 283)},
            {LuxuryItemType.DimondJewelry, new ConfigLuxuryItemInfo(price: 24_600, popularity: 314)},
            {LuxuryItemType.GoldWatch, new ConfigLuxuryItemInfo(price: 31_200, popularity: 348)},
            {LuxuryItemType.DiamondWatch, new ConfigLuxuryItemInfo(price: 39_600, popularity: 386)},
            {LuxuryItemType.PlatinumWatch, new ConfigLuxuryItemInfo(price: 50_200, popularity: 428)},
            {LuxuryItemType.RacingHorse, new ConfigLuxuryItemInfo(price: 63_700, popularity: 475)},
            {LuxuryItemType.ClassicBike, new ConfigLuxuryItemInfo(price: 80_800, popularity: 527)},
            {LuxuryItemType.Jetski, new ConfigLuxuryItemInfo(price: 102_600, popularity: 584)},
            {LuxuryItemType.AmericanSportsCar, new ConfigLuxuryItemInfo(price: 130_300, popularity: 648)},
            {LuxuryItemType.SmallPowerboat, new ConfigLuxuryItemInfo(price: 165_400, popularity: 719)},
            {LuxuryItemType.GermanSportsCar, new ConfigLuxuryItemInfo(price: 210_000, popularity: 798)},
            {LuxuryItemType.ItalianSportsCar, new ConfigLuxuryItemInfo(price: 266_700, popularity: 885)},
            {LuxuryItemType.LuxuryYacht10m, new ConfigLuxuryItemInfo(price: 338_700, popularity: 982)},
            {LuxuryItemType.LuxuryYacht25m, new ConfigLuxuryItemInfo(price: 430_100, popularity: 1_090)},
            {LuxuryItemType.LuxuryMegayacht50m, new ConfigLuxuryItemInfo(price: 546_200, popularity: 1_209)},
            {LuxuryItemType.GoldPlatedItalianSportsCar, new ConfigLuxuryItemInfo(price: 693_600, popularity: 1_341)},
            {LuxuryItemType.CruiseShip, new ConfigLuxuryItemInfo(price: 880_800, popularity: 1_488)},
            {LuxuryItemType.VIPMembersClubManhatten, new ConfigLuxuryItemInfo(price: 1_118_600, popularity: 1_651)},
            {LuxuryItemType.VIPMembersClubLondon, new ConfigLuxuryItemInfo(price: 1_420_600, popularity: 1_832)},
            {LuxuryItemType.GolfClubEntrance, new ConfigLuxuryItemInfo(price: 1_804_100, popularity: 2_033)},
            {LuxuryItemType.Helicopter, new ConfigLuxuryItemInfo(price: 2_291_200, popularity: 2_256)},
            {LuxuryItemType.PrivateJet, new ConfigLuxuryItemInfo(price: 2_909_800, popularity: 2_504)},
            {LuxuryItemType.F1RacingCar, new ConfigLuxuryItemInfo(price: 3_695_400, popularity: 2_779)},
            {LuxuryItemType.ThailandBungalow, new ConfigLuxuryItemInfo(price: 4_693_100, popularity: 3_084)},
            {LuxuryItemType.MaldivesBeachHouse, new ConfigLuxuryItemInfo(price: 5_960_200, popularity: 3_423)},
            {LuxuryItemType.BoraBoraHolidayLodge, new ConfigLuxuryItemInfo(price: 7_569_400, popularity: 3_799)},
            {LuxuryItemType.BahamasResort, new ConfigLuxuryItemInfo(price: 9_613_100, popularity: 4_216)},
            {LuxuryItemType.DubaiMansion, new ConfigLuxuryItemInfo(price: 12_208_600, popularity: 4_679)},
            {LuxuryItemType.RomeMansion, new ConfigLuxuryItemInfo(price: 15_504_900, popularity: 5_193)},
            {LuxuryItemType.ParisMansion, new ConfigLuxuryItemInfo(price: 19_691_200, popularity: 5_764)},
            {LuxuryItemType.TelAvivMansion, new ConfigLuxuryItemInfo(price: 25_007_800, popularity: 6_398)},
            {LuxuryItemType.HongKongMansion, new ConfigLuxuryItemInfo(price: 31_759_900, popularity: 7_101)},
            {LuxuryItemType.SingaporeMansion, new ConfigLuxuryItemInfo(price: 40_335_000, popularity: 7_882)},
            {LuxuryItemType.MunichMansion, new ConfigLuxuryItemInfo(price: 51_225_400, popularity: 8_749)},
            {LuxuryItemType.LosAngelesMansion, new ConfigLuxuryItemInfo(price: 65_056_200, popularity: 9_711)},
            {LuxuryItemType.GenevaMansion, new ConfigLuxuryItemInfo(price: 82_621_300, popularity: 10_779)},
            {LuxuryItemType.MonacoMansion, new ConfigLuxuryItemInfo(price: 104_929_000, popularity: 11_964)},
            {LuxuryItemType.TokyoMansion, new ConfigLuxuryItemInfo(price: 133_259_800, popularity: 13_280)},
            {LuxuryItemType.NewYorkMansion, new ConfigLuxuryItemInfo(price: 169_239_900, popularity: 14_740)},
            {LuxuryItemType.LondonMansion, new ConfigLuxuryItemInfo(price: 214_934_600, popularity: 16_361)},
            {LuxuryItemType.ArtGallery, new ConfigLuxuryItemInfo(price: 272_966_900, popularity: 18_160)},
            {LuxuryItemType.Nightclub, new ConfigLuxuryItemInfo(price: 346_667_900, popularity: 20_157)},
            {LuxuryItemType.ChefRestaurant, new ConfigLuxuryItemInfo(price: 440_268_200, popularity: 22_374)},
            {LuxuryItemType.HorseStable, new ConfigLuxuryItemInfo(price: 559_140_600, popularity: 24_835)},
            {LuxuryItemType.Vineyard, new ConfigLuxuryItemInfo(price: 710_108_500, popularity: 27_566)},
            {LuxuryItemType.GolfCourse, new ConfigLuxuryItemInfo(price: 901_837_700, popularity: 30_598)},
            {LuxuryItemType.PrivateIsland10Acre, new ConfigLuxuryItemInfo(price: 1_145_333_800, popularity: 33_963)},
            {LuxuryItemType.PrivateIsland15Acre, new ConfigLuxuryItemInfo(price: 1_454_573_900, popularity: 37_698)},
            {LuxuryItemType.PrivateIsland30Acre, new ConfigLuxuryItemInfo(price: 1_847_308_800, popularity: 41_844)},
            {LuxuryItemType.CaribbeanPrivateIsland50Acre, new ConfigLuxuryItemInfo(price: 2_346_082_100, popularity: 46_446)},
            {LuxuryItemType.HotelChain, new ConfigLuxuryItemInfo(price: 2_979_524_200, popularity: 51_555)},
            {LuxuryItemType.F1Team, new ConfigLuxuryItemInfo(price: 3_783_995_700, popularity: 57_226)},
            {LuxuryItemType.Newspaper, new ConfigLuxuryItemInfo(price: 4_805_674_500, popularity: 63_520)},
            {LuxuryItemType.TVStation, new ConfigLuxuryItemInfo(price: 6_103_206_600, popularity: 70_507)},
            {LuxuryItemType.OilCompany, new ConfigLuxuryItemInfo(price: 7_751_072_300, popularity: 78_262)},
            {LuxuryItemType.Casino, new ConfigLuxuryItemInfo(price: 9_843_861_800, popularity: 86_870)},
            {LuxuryItemType.InsuranceCompany, new ConfigLuxuryItemInfo(price: 12_501_704_400, popularity: 96_425)},
            {LuxuryItemType.PrivateBank, new ConfigLuxuryItemInfo(price: 15_877_164_500, popularity: 107_031)},
            {LuxuryItemType.TrustFund, new ConfigLuxuryItemInfo(price: 20_163_998_900, popularity: 118_804)},
            {LuxuryItemType.NuclearBunker, new ConfigLuxuryItemInfo(price: 25_608_278_600, popularity: 131_872)},
            {LuxuryItemType.OffshoreBank, new ConfigLuxuryItemInfo(price: 32_522_513_800, popularity: 146_377)},
            {LuxuryItemType.DiamondMine, new ConfigLuxuryItemInfo(price: 41_303_592_500, popularity: 162_478)},
            {LuxuryItemType.SpaceShuttle, new ConfigLuxuryItemInfo(price: 52_455_562_400, popularity: 180_350)},
            {LuxuryItemType.CharityFund, new ConfigLuxuryItemInfo(price: 66_618_564_200, popularity: 200_188)},
        };        
        
        #endregion
    }

    /// <summary>
    /// Pairs one catalog item's Price with its Popularity value. The constructor stores both as
    /// given, and the fields stay public and writable afterwards.
    /// </summary>
    public sealed class ConfigLuxuryItemInfo
    {
        /// <summary>
        /// Must be a long because catalog prices from the 50-acre Caribbean island onward exceed
        /// int.MaxValue (2,147,483,647). The top price is 66,618,564,200, and an int field could
        /// not hold these values.
        /// </summary>
        public long Price;
        /// <summary>
        /// The largest catalog value is 200,188, well inside int range.
        /// </summary>
        public int Popularity;

        /// <summary>
        /// Takes price as long so that catalog literals above int range can be passed directly;
        /// smaller literals widen implicitly.
        /// </summary>
        public ConfigLuxuryItemInfo(long price, int popularity)
        {
            Price = price;
            Popularity = popularity;
        }
    }

    /// <summary>
    /// Per-level record in PopularityInfoByLevel. The constructor copies its three arguments
    /// unchanged, with no range or ordering checks.
    /// </summary>
    public sealed class ConfigPopularityInfo
    {
        /// <summary>
        /// In the default table this never decreases from level 1 to level 29, while level 30
        /// carries 0.
        /// </summary>
        public int PopularityRequirement;
        /// <summary>
        /// In the default table, level n holds 3·(n−1): 0 at level 1, 12 at level 5, 87 at level
        /// 30.
        /// </summary>
        public float CumulativeChance;
        /// <summary>
        /// In the default table, level n holds 2·(n−1): 0 at level 1, 8 at level 5, 58 at level 30.
        /// </summary>
        public float CumulativeMoneyTapBonus;

        /// <summary>
        /// All default values passed here are whole numbers, although the fields are floats.
        /// </summary>
        public ConfigPopularityInfo(int popularityRequirement, float cumulativeChance, float cumulativeMoneyTapBonus)
        {
            PopularityRequirement = popularityRequirement;
            CumulativeChance = cumulativeChance;
            CumulativeMoneyTapBonus = cumulativeMoneyTapBonus;
        }
    }
}
