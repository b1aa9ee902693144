/*
 * Holds every text the game shows: one strings object per screen, two format patterns, and tables
 * that map enum values to hand-written labels or sentences. All of these are public, non-readonly
 * fields filled by their initializers, so a default-constructed TextsConfig already holds every
 * entry, and any code holding the config can replace a table or edit single entries. The labels
 * are typed out rather than derived from the enum member names, so renaming a member changes no
 * text, while adding a member needs a new line here. Some tables come in pairs that must keep the
 * same keys: PlayerRolesNames with PlayerShortenedRoles, and UnexpectedExpenseCaption with
 * UnexpectedExpenseText. FundsFormat and PercentageFormat each have a single {0} slot, so filling
 * it with a pre-formatted "1,500" gives "$1,500". Each slide array in NonFunctioningSlidesText
 * holds exactly one text, so the pick for a slide always returns that text, and the lines of
 * dialogue inside it are split by \n.
 */
using System.Collections.Generic;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using FootbalTycoon.Enums;

namespace FootbalTycoon.Configs
{
    /// <summary>
    /// Display texts: one object per screen, the name tables the enum extensions read, and the
    /// shared number formats. Every name table holds an entry for each value of its enum, since a
    /// missing key throws in the window that shows it.
    /// </summary>
    public sealed class TextsConfig : UnityConfig<TextsConfig, JSonSerializationPolicy>
    {
        #region Screens

        /// <summary>
        /// Each screen field is created by its initializer, so none is null on a
        /// default-constructed config. The texts inside these objects are defined by their own
        /// types, not here. Assigning a new object to one of these fields replaces every text of
        /// that screen at once.
        /// </summary>
        public AppReviewPopUpWindowStrings AppReviewPopUpWindow = new AppReviewPopUpWindowStrings();
        public BankruptcyWindowStrings BankruptcyWindow = new BankruptcyWindowStrings();
        public ChampionshipRoundResultsStrings ChampionshipRoundResults = new ChampionshipRoundResultsStrings();
        public CoachReplacePopUpStrings CoachReplacePopUp = new CoachReplacePopUpStrings();
        public CupResultStrings CupResult = new CupResultStrings();
        public CupScreenStrings CupScreen = new CupScreenStrings();
        public EmptyTeamPopUpWindowStrings EmptyTeamPopUpWindow = new EmptyTeamPopUpWindowStrings();
        public FansImpressionsWindowStrings FansImpressionsWindow = new FansImpressionsWindowStrings();
        public FansScreenStrings FansScreen = new FansScreenStrings();
        public FormationResetWarningPopUpWindowStrings FormationResetWarningPopUpWindow = new FormationResetWarningPopUpWindowStrings();
        public FundraiserScreenStrings FundraiserScreen = new FundraiserScreenStrings();
        public GameDisqualificationPopUpWindowStrings GameDisqualificationPopUpWindow = new GameDisqualificationPopUpWindowStrings();
        public GamePreparationScreenStrings GamePreparationScreen = new GamePreparationScreenStrings();
        public GameResultScreenStrings GameResultScreen = new GameResultScreenStrings();
        public GKSellPopUpStrings GKSellPopUp = new GKSellPopUpStrings();
        public InsufficientPlayerWarningPopUpWindowStrings InsufficientPlayerWarningPopUpWindow = new InsufficientPlayerWarningPopUpWindowStrings();
        public JerseySelectionStrings JerseySelection = new JerseySelectionStrings();
        public LeagueChangePopUpsStrings LeagueChangePopUps = new LeagueChangePopUpsStrings();
        public LeagueScreenStrings LeagueScreen = new LeagueScreenStrings();
        public LuxuryWindowStrings LuxuryWindow = new LuxuryWindowStrings();
        public MainScreenButtonStrings MainScreenButton = new MainScreenButtonStrings();
        public MainScreenStrings MainScreen = new MainScreenStrings();
        public MatchWindowStrings MatchWindow = new MatchWindowStrings();
        public MiniGameWindowsStrings MiniGameWindows = new MiniGameWindowsStrings();
        public NewsScreenStrings NewsScreen = new NewsScreenStrings();
        public NonFunctioningSlideStrings NonFunctioningSlideWindows = new NonFunctioningSlideStrings();
        public OfferWindowStrings OfferWindow = new OfferWindowStrings();
        public PlayerInfoWindowStrings PlayerInfoWindow = new PlayerInfoWindowStrings();
        public PlayerRetiredPopUpStrings PlayerRetiredPopUp = new PlayerRetiredPopUpStrings();
        public PlayerSellPopUpStrings PlayerSellPopUp = new PlayerSellPopUpStrings();
        public PracticeScreenStrings PracticeScreen = new PracticeScreenStrings();
        public ProfitLossPopUpWindowStrings ProfitLossPopUpWindow = new ProfitLossPopUpWindowStrings();
        public PurchaseFacilityScreenStrings PurchaseFacilityScreen = new PurchaseFacilityScreenStrings();
        public SettingsScreenStrings SettingsScreen = new SettingsScreenStrings();
        public ShopStrings Shop = new ShopStrings();
        public SponsorPopUpsStrings SponsorPopUps = new SponsorPopUpsStrings();
        public SponsorVideoWindowStrings SponsorVideoWindow = new SponsorVideoWindowStrings();
        public SponsorsWindowStrings SponsorsWindow = new SponsorsWindowStrings();
        public StadiumFacilitiesScreenStrings StadiumFacilitiesScreen = new StadiumFacilitiesScreenStrings();
        public TeamCreationStrings TeamCreation = new TeamCreationStrings();
        public TeamScreenStrings TeamScreen = new TeamScreenStrings();
        public TopPanelStrings TopPanel = new TopPanelStrings();
        public TrainingFacilitiesScreenStrings TrainingFacilitiesScreen = new TrainingFacilitiesScreenStrings();
        public TransferRequestWindowStrings TransferRequestWindow = new TransferRequestWindowStrings();
        public TrophyScreenStrings TrophyScreen = new TrophyScreenStrings();
        public TutorialStrings Tutorial = new TutorialStrings();
        public UnexpectedExpensesWindowStrings UnexpectedExpensesWindow = new UnexpectedExpensesWindowStrings();
        public YouthPlayerPopUpStrings YouthPlayerPopUp = new YouthPlayerPopUpStrings();

        #endregion

        #region Formats

        /// <summary>
        /// {0} is an amount of money, already formatted.
        /// </summary>
        public string FundsFormat = "${0}";
        /// <summary>
        /// {0} is a value already in percent, so 42 gives "42%".
        /// </summary>
        public string PercentageFormat = "{0}%";

        #endregion

        #region Names

        /// <summary>
        /// The labels are written per key, not built from the member name, so they can differ from
        /// it. For example, HandCraftedFurniture shows "Handcrafted Furniture", HomeSPA shows "Home
        /// Spa" and LuxuryYacht10m shows "Luxury Yacht 10m". A Dictionary gives no guarantee on
        /// enumeration order, so a list that must appear in a fixed order has to take that order
        /// from the enum or from a sort, not from the order of these entries.
        /// </summary>
        public Dictionary<LuxuryItemType, string> LuxuryItemNames = new Dictionary<LuxuryItemType, string>()
        {
            {LuxuryItemType.LimitedEditionChampagneBottle, "Limited Edition Champagne Bottle"},
            {LuxuryItemType.RareWineBottle, "Rare Wine Bottle"},
            {LuxuryItemType.OldWhiskeyBottle, "Old Whiskey Bottle"},
            {LuxuryItemType.AntiquePen, "Antique Pen"},
            {LuxuryItemType.FineCognac, "Fine Cognac"},
            {LuxuryItemType.WineCollection, "Wine Collection"},
            {LuxuryItemType.WineCellar, "Wine Cellar"},
            {LuxuryItemType.FineCubanCigars, "Fine Cuban Cigars"},
            {LuxuryItemType.HumidorRoom, "Humidor Room"},
            {LuxuryItemType.DesignerWardrobe, "Designer Wardrobe"},
            {LuxuryItemType.HandCraftedFurniture, "Handcrafted Furniture"},
            {LuxuryItemType.Jacuzzi, "Jacuzzi"},
            {LuxuryItemType.HomeTheater, "Home Theater"},
            {LuxuryItemType.HomeSPA, "Home Spa"},
            {LuxuryItemType.SwimmingPool, "Swimming Pool"},
            {LuxuryItemType.FamousPainting, "Famous Painting"},
            {LuxuryItemType.FamousSculpture, "Famous Sculpture"},
            {LuxuryItemType.GoldJewelry, "Gold Jewelry"},
            {LuxuryItemType.DimondJewelry, "Diamond Jewelry"},
            {LuxuryItemType.GoldWatch, "Gold Watch"},
            {LuxuryItemType.DiamondWatch, "Diamond Watch"},
            {LuxuryItemType.PlatinumWatch, "Platinum Watch"},
            {LuxuryItemType.RacingHorse, "Racing Horse"},
            {LuxuryItemType.ClassicBike, "Classic Bike"},
            {LuxuryItemType.Jetski, "Jetski"},
            {LuxuryItemType.AmericanSportsCar, "American Sports Car"},
            {LuxuryItemType.SmallPowerboat, "Small Powerboat"},
            {LuxuryItemType.GermanSportsCar, "German Sports Car"},
            {LuxuryItemType.ItalianSportsCar, "Italian Sports Car"},
            {LuxuryItemType.LuxuryYacht10m, "Luxury Yacht 10m"},
            {LuxuryItemType.LuxuryYacht25m, "Luxury Yacht 25m"},
            {LuxuryItemType.LuxuryMegayacht50m, "Luxury Megayacht 50m"},
            {LuxuryItemType.GoldPlatedItalianSportsCar, "Gold Plated Italian Sports Car"},
            {LuxuryItemType.CruiseShip, "Cruise Ship"},
            {LuxuryItemType.VIPMembersClubManhatten, "VIP Members Club Manhattan"},
            {LuxuryItemType.VIPMembersClubLondon, "VIP Members Club London"},
            {LuxuryItemType.GolfClubEntrance, "Golf Club Entrance"},
            {LuxuryItemType.Helicopter, "Helicopter"},
            {LuxuryItemType.PrivateJet, "Private Jet"},
            {LuxuryItemType.F1RacingCar, "F1 Racing Car"},
            {LuxuryItemType.ThailandBungalow, "Thailand Bungalow"},
            {LuxuryItemType.MaldivesBeachHouse, "Maldives Beach House"},
            {LuxuryItemType.BoraBoraHolidayLodge, "Bora Bora Holiday Lodge"},
            {LuxuryItemType.BahamasResort, "Bahamas Resort"},
            {LuxuryItemType.DubaiMansion, "Dubai Mansion"},
            {LuxuryItemType.RomeMansion, "Rome Mansion"},
            {LuxuryItemType.ParisMansion, "Paris Mansion"},
            {LuxuryItemType.TelAvivMansion, "Tel Aviv Mansion"},
            {LuxuryItemType.HongKongMansion, "Hong Kong Mansion"},
            {LuxuryItemType.SingaporeMansion, "Singapore Mansion"},
            {LuxuryItemType.MunichMansion, "Munich Mansion"},
            {LuxuryItemType.LosAngelesMansion, "Los Angeles Mansion"},
            {LuxuryItemType.GenevaMansion, "Geneva Mansion"},
            {LuxuryItemType.MonacoMansion, "Monaco Mansion"},
            {LuxuryItemType.TokyoMansion, "Tokyo Mansion"},
            {LuxuryItemType.NewYorkMansion, "New York Mansion"},
            {LuxuryItemType.LondonMansion, "London Mansion"},
            {LuxuryItemType.ArtGallery, "Art Gallery"},
            {LuxuryItemType.Nightclub, "Nightclub"},
            {LuxuryItemType.ChefRestaurant, "Chef Restaurant"},
            {LuxuryItemType.HorseStable, "Horse Stable"},
            {LuxuryItemType.Vineyard, "Vineyard"},
            {LuxuryItemType.GolfCourse, "Golf Course"},
            {LuxuryItemType.PrivateIsland10Acre, "Private Island 10 Acre"},
            {LuxuryItemType.PrivateIsland15Acre, "Private Island 15 Acre"},
            {LuxuryItemType.PrivateIsland30Acre, "Private Island 30 Acre"},
            {LuxuryItemType.CaribbeanPrivateIsland50Acre, "Caribbean Private Island 50 Acre"},
            {LuxuryItemType.HotelChain, "Hotel Chain"},
            {LuxuryItemType.F1Team, "F1 Team"},
            {LuxuryItemType.Newspaper, "Newspaper"},
            {LuxuryItemType.TVStation, "TV Station"},
            {LuxuryItemType.OilCompany, "Oil Company"},
            {LuxuryItemType.Casino, "Casino"},
            {LuxuryItemType.InsuranceCompany, "Insurance Company"},
            {LuxuryItemType.PrivateBank, "Private Bank"},
            {LuxuryItemType.TrustFund, "Trust Fund"},
            {LuxuryItemType.NuclearBunker, "Nuclear Bunker"},
            {LuxuryItemType.OffshoreBank, "Offshore Bank"},
            {LuxuryItemType.DiamondMine, "Diamond Mine"},
            {LuxuryItemType.SpaceShuttle, "Space Shuttle"},
            {LuxuryItemType.CharityFund, "Charity Fund"},
        };

        /// <summary>
        /// Holds 22 boost labels. As with the luxury items, a label is not simply the member name
        /// split into words: FiveStarHotelRoyalSuits shows "Five Star Hotel Royal Suites",
        /// ChefsRestaurant shows "Chef's Restaurant" and StripClubVisitHome shows "Strip Club
        /// Visit". Searching these texts for a member name will not find those entries.
        /// </summary>
        public Dictionary<GameBoostType, string> GameBoostNames = new Dictionary<GameBoostType, string>()
        {
            {GameBoostType.FiveStarHotelRoyalSuits, "Five Star Hotel Royal Suites"},
            {GameBoostType.CelebritiesParty, "Celebrities Party"},
            {GameBoostType.VIPPrivateJet, "VIP Private Jet"},
            {GameBoostType.FirstClassFlight, "First Class Flight"},
            {GameBoostType.VegasTrip, "Vegas Trip"},
            {GameBoostType.VIPBus, "VIP Bus"},
            {GameBoostType.LuxuriousVan, "Luxurious Van"},
            {GameBoostType.ClothingBonus, "Clothing Bonus"},
            {GameBoostType.WelcomeParty, "Welcome Party"},
            {GameBoostType.ChefsRestaurant, "Chef's Restaurant"},
            {GameBoostType.SpaTreatment, "Spa Treatment"},
            {GameBoostType.BonusPlan, "Bonus Plan"},
            {GameBoostType.LuxuryYachtGiveaway, "Luxury Yacht Giveaway"},
            {GameBoostType.ExoticVacation, "Exotic Vacation"},
            {GameBoostType.LuxuryCarGiveaway, "Luxury Car Giveaway"},
            {GameBoostType.LimoServices, "Limo Services"},
            {GameBoostType.PersonalMasseuse, "Personal Masseuse"},
            {GameBoostType.CasinoVisit, "Casino Visit"},
            {GameBoostType.LuxuryClothingGiveaway, "Luxury Clothing Giveaway"},
            {GameBoostType.SpaHotel, "Spa Hotel"},
            {GameBoostType.LifeCoach, "Life Coach"},
            {GameBoostType.StripClubVisitHome, "Strip Club Visit"},
        };

        /// <summary>
        /// Twenty sponsor labels keyed by SponsorCompany. Most are the member name with a space
        /// between its words, while some short members keep their own casing unchanged. The shown
        /// text therefore follows this table, not any rule applied to the member name.
        /// </summary>
        public Dictionary<SponsorCompany, string> SponsorCompanyNames = new Dictionary<SponsorCompany, string>()
        {
            {SponsorCompany.Seven3, "Seven3"},
            {SponsorCompany.Android, "Android"},
            {SponsorCompany.Apple, "Apple"},
            {SponsorCompany.Bmw, "Bmw"},
            {SponsorCompany.BritishAirlines, "British Airlines"},
            {SponsorCompany.Chevrolet, "Chevrolet"},
            {SponsorCompany.Heineken, "Heineken"},
            {SponsorCompany.Hp, "Hp"},
            {SponsorCompany.KingPower, "King Power"},
            {SponsorCompany.LG, "LG"},
            {SponsorCompany.Luftgansa, "Luftgansa"},
            {SponsorCompany.MasterCard, "Master Card"},
            {SponsorCompany.Motorolla, "Motorolla"},
            {SponsorCompany.NewCastle, "New Castle"},
            {SponsorCompany.Opel, "Opel"},
            {SponsorCompany.Pepsi, "Pepsi"},
            {SponsorCompany.Rider, "Rider"},
            {SponsorCompany.Standard, "Standard"},
            {SponsorCompany.Subaru, "Subaru"},
            {SponsorCompany.Toyota, "Toyota"},
        };

        /// <summary>
        /// Labels for the sixteen listed FacilityType members. Most are the member name spaced out,
        /// as PhysioCenter to "Physio Center". Pizza is the one whose label is a different word,
        /// "Pizzeria".
        /// </summary>
        public Dictionary<FacilityType, string> FacilityNames = new Dictionary<FacilityType, string>()
        {
            {FacilityType.DressingRoom, "Dressing Room"},
            {FacilityType.Gym, "Gym"},
            {FacilityType.Pool, "Pool"},
            {FacilityType.PhysioCenter, "Physio Center"},
            {FacilityType.Spa, "Spa"},
            {FacilityType.Shrink, "Shrink"},
            {FacilityType.YouthAcademy, "Youth Academy"},
            {FacilityType.Stadium, "Stadium"},
            {FacilityType.Pizza, "Pizzeria"},
            {FacilityType.IceCreamStand, "Ice Cream Stand"},
            {FacilityType.BeerStand, "Beer Stand"},
            {FacilityType.Cafe, "Cafe"},
            {FacilityType.BurgerVan, "Burger Van"},
            {FacilityType.HotDogStand, "Hot Dog Stand"},
            {FacilityType.GiftShop, "Gift Shop"},
            {FacilityType.Museum, "Museum"},
        };

        /// <summary>
        /// CountryType.None has its own label, so a lookup for None returns the word "None" rather
        /// than failing. UnitedKingdom is the only label that gains a space; the other eight
        /// countries show their member name unchanged.
        /// </summary>
        public Dictionary<CountryType, string> CountryNames = new Dictionary<CountryType, string>()
        {
            {CountryType.None, "None"},
            {CountryType.Brazil, "Brazil"},
            {CountryType.Argentina, "Argentina"},
            {CountryType.Portugal, "Portugal"},
            {CountryType.France, "France"},
            {CountryType.Italy, "Italy"},
            {CountryType.Spain, "Spain"},
            {CountryType.UnitedKingdom, "United Kingdom"},
            {CountryType.Germany, "Germany"},
            {CountryType.Netherlands, "Netherlands"},
        };

        /// <summary>
        /// Each label equals its member name, so DivisionType.A2 shows "A2" and
        /// DivisionType.National shows "National". The ten keys, D2 through Premier, are the same
        /// ten that InAppConfig.InAppProductsByDivision lists, in the same order. A new
        /// DivisionType therefore needs an entry in both tables.
        /// </summary>
        public Dictionary<DivisionType, string> DivisionNameByType = new Dictionary<DivisionType, string>()
        {
            {DivisionType.D2, "D2"},
            {DivisionType.D, "D"},
            {DivisionType.C2, "C2"},
            {DivisionType.C, "C"},
            {DivisionType.B2, "B2"},
            {DivisionType.B, "B"},
            {DivisionType.A2, "A2"},
            {DivisionType.A, "A"},
            {DivisionType.National, "National"},
            {DivisionType.Premier, "Premier"},
        };

        /// <summary>
        /// Six labels keyed by InvestmentCompany. TBills gets a hyphen as "T-Bills", BlueChipStocks
        /// and PennyStocks are spaced out, and Gold, Silver and Bitcoin show as named.
        /// </summary>
        public Dictionary<InvestmentCompany, string> InvestmentCompanyNames = new Dictionary<InvestmentCompany, string>()
        {
            {InvestmentCompany.TBills, "T-Bills"},
            {InvestmentCompany.Gold, "Gold"},
            {InvestmentCompany.Silver, "Silver"},
            {InvestmentCompany.Bitcoin, "Bitcoin"},
            {InvestmentCompany.BlueChipStocks, "Blue Chip Stocks"},
            {InvestmentCompany.PennyStocks, "Penny Stocks"},
        };

        /// <summary>
        /// PenaltyForMe and GoalInMiniGame are shown with the Penalty and Goal texts.
        /// </summary>
        public Dictionary<MatchEventType, string> MatchEventTexts = new Dictionary<MatchEventType, string>()
        {
            {MatchEventType.Goal, "Goal!"},
            {MatchEventType.Substitute, "Substitution"},
            {MatchEventType.Penalty, "Penalty"},
            {MatchEventType.PenaltyForMe, "Penalty"},
            {MatchEventType.FreeKick, "Free kick"},
            {MatchEventType.CornerKick, "Corner kick"},
            {MatchEventType.Feint, "Feint"},
            {MatchEventType.BallPass, "Pass"},
            {MatchEventType.ShootToScore, "Shot on goal"},
            {MatchEventType.GameStart, "Kick-off"},
            {MatchEventType.GameFinish, "Full time"},
            {MatchEventType.HalfTime, "Half time"},
            {MatchEventType.GoalInMiniGame, "Goal!"},
            {MatchEventType.TacticMove, "Tactical move"},
            {MatchEventType.Tackle, "Tackle"},
            {MatchEventType.ThrowIn, "Throw-in"},
            {MatchEventType.RedCard, "Red card"},
            {MatchEventType.YellowCard, "Yellow card"},
            {MatchEventType.Injury, "Injury"},
            {MatchEventType.DynamicGoal, "Attack on goal"},
            {MatchEventType.ShootToScoreStaticGoal, "Shot on goal"},
            {MatchEventType.PenaltyStaticGoal, "Penalty"},
            {MatchEventType.FreeKickStaticGoal, "Free kick"},
            {MatchEventType.CornerKickStaticGoal, "Corner kick"},
            {MatchEventType.OneOnOne, "One on one"},
        };

        /// <summary>
        /// Maps each result to one letter: Win to "W", Loss to "L" and Draw to "D". Only these
        /// three members have entries. The "D" here has nothing to do with the "D" label in
        /// DivisionNameByType, since the two tables are keyed by different enums.
        /// </summary>
        public Dictionary<MatchResultType, string> MatchResultShortName = new Dictionary<MatchResultType, string>()
        {
            {MatchResultType.Win, "W"},
            {MatchResultType.Loss, "L"},
            {MatchResultType.Draw, "D"},
        };

        /// <summary>
        /// Read after a slash in the sponsor offer, as in "$500/ Season".
        /// </summary>
        public Dictionary<PaymentType, string> PaymentTypeNames = new Dictionary<PaymentType, string>()
        {
            {PaymentType.Seasonal, "Season"},
            {PaymentType.Monthly, "Month"},
        };

        /// <summary>
        /// Ten labels, None included, so a lookup for PersonalityType.None returns the word "None"
        /// rather than an empty text. FastLearner is the only member whose label gains a space,
        /// "Fast Learner".
        /// </summary>
        public Dictionary<PersonalityType, string> PersonalityNames = new Dictionary<PersonalityType, string>()
        {
            {PersonalityType.None, "None"},
            {PersonalityType.Aggressive, "Aggressive"},
            {PersonalityType.Unpredictable, "Unpredictable"},
            {PersonalityType.Arrogant, "Arrogant"},
            {PersonalityType.Balanced, "Balanced"},
            {PersonalityType.Leader, "Leader"},
            {PersonalityType.Responsible, "Responsible"},
            {PersonalityType.Hardworking, "Hardworking"},
            {PersonalityType.Cooperative, "Cooperative"},
            {PersonalityType.FastLearner, "Fast Learner"},
        };

        /// <summary>
        /// Six labels, None included. ThrowInTaker shows with a hyphen as "Throw-in Taker"; the
        /// other takers and Captain show their member name spaced out.
        /// </summary>
        public Dictionary<PlayerAbility, string> PlayerAbilityNames = new Dictionary<PlayerAbility, string>()
        {
            {PlayerAbility.None, "None"},
            {PlayerAbility.PenaltyTaker, "Penalty Taker"},
            {PlayerAbility.FreeKickTaker, "Free Kick Taker"},
            {PlayerAbility.CornerKickTaker, "Corner Kick Taker"},
            {PlayerAbility.ThrowInTaker, "Throw-in Taker"},
            {PlayerAbility.Captain, "Captain"},
        };

        /// <summary>
        /// Full role labels for the eleven listed PlayerRole members, with None, Substitute and
        /// Bench included. The side is moved to the front, so DefenderRight shows "Right Defender"
        /// and MiddlefieldCenter shows "Center Midfielder". PlayerShortenedRoles below has the same
        /// eleven keys, and the two tables must stay in step.
        /// </summary>
        public Dictionary<PlayerRole, string> PlayerRolesNames = new Dictionary<PlayerRole, string>()
        {
            {PlayerRole.None, "None"},
            {PlayerRole.GoalKeeper, "Goalkeeper"},
            {PlayerRole.DefenderRight, "Right Defender"},
            {PlayerRole.DefenderLeft, "Left Defender"},
            {PlayerRole.DefenderCenter, "Center Defender"},
            {PlayerRole.MiddlefieldRight, "Right Midfielder"},
            {PlayerRole.MiddlefieldLeft, "Left Midfielder"},
            {PlayerRole.MiddlefieldCenter, "Center Midfielder"},
            {PlayerRole.Striker, "Striker"},
            {PlayerRole.Substitute, "Substitute"},
            {PlayerRole.Bench, "Bench"},
        };

        /// <summary>
        /// Short codes for the same keys as PlayerRolesNames, with None shown as a dash. The codes
        /// are not initials of the member names: DefenderRight is "RB", DefenderLeft is "LB",
        /// Substitute is "SUB" and Bench is "BN". The long and short label of a role live in
        /// separate tables and must be edited together.
        /// </summary>
        public Dictionary<PlayerRole, string> PlayerShortenedRoles = new Dictionary<PlayerRole, string>()
        {
            {PlayerRole.None, "-"},
            {PlayerRole.GoalKeeper, "GK"},
            {PlayerRole.DefenderRight, "RB"},
            {PlayerRole.DefenderLeft, "LB"},
            {PlayerRole.DefenderCenter, "CB"},
            {PlayerRole.MiddlefieldRight, "RM"},
            {PlayerRole.MiddlefieldLeft, "LM"},
            {PlayerRole.MiddlefieldCenter, "CM"},
            {PlayerRole.Striker, "ST"},
            {PlayerRole.Substitute, "SUB"},
            {PlayerRole.Bench, "BN"},
        };

        /// <summary>
        /// Labels for the three SponsorType members, each the member name unchanged.
        /// SponsorType.Stadium and FacilityType.Stadium both read "Stadium", but from separate
        /// tables.
        /// </summary>
        public Dictionary<SponsorType, string> SponsorTypeNames = new Dictionary<SponsorType, string>()
        {
            {SponsorType.Stadium, "Stadium"},
            {SponsorType.Bus, "Bus"},
            {SponsorType.Jersey, "Jersey"},
        };

        /// <summary>
        /// Short headings for the five UnexpectedExpense members. UnexpectedExpenseText below holds
        /// the matching sentence under the same keys, so an expense needs an entry in both tables
        /// for its heading and its sentence to be shown together.
        /// </summary>
        public Dictionary<UnexpectedExpense, string> UnexpectedExpenseCaption = new Dictionary<UnexpectedExpense, string>()
        {
            {UnexpectedExpense.StadiumRoof, "Stadium Roof"},
            {UnexpectedExpense.Taxes, "Taxes"},
            {UnexpectedExpense.StadiumFacilities, "Stadium Facilities"},
            {UnexpectedExpense.TrainingFacilities, "Training Facilities"},
            {UnexpectedExpense.NightOut, "Night Out"},
        };

        /// <summary>
        /// One full sentence per expense, for the same five keys as the captions. Unlike the
        /// formats and some slide texts, none of these sentences has a {0} slot, so no amount or
        /// name is put into them.
        /// </summary>
        public Dictionary<UnexpectedExpense, string> UnexpectedExpenseText = new Dictionary<UnexpectedExpense, string>()
        {
            {UnexpectedExpense.StadiumRoof, "A storm damaged the stadium roof, and it has to be repaired."},
            {UnexpectedExpense.Taxes, "The tax office has sent the bill for this season."},
            {UnexpectedExpense.StadiumFacilities, "Some stadium facilities broke down and need repairs."},
            {UnexpectedExpense.TrainingFacilities, "The training ground equipment needs replacing."},
            {UnexpectedExpense.NightOut, "The players had a night out in town, and the club pays for the damage."},
        };

        /// <summary>
        /// One text is picked at random per slide. Slide4 and Slide10 take the player's first name
        /// at {0}, Slide7 the player's shortened name; Slide5 and Slide9 are built from
        /// NonFunctioningSlideWindows instead.
        /// </summary>
        public Dictionary<NonFunctioningSlide, string[]> NonFunctioningSlidesText = new Dictionary<NonFunctioningSlide, string[]>()
        {
            {NonFunctioningSlide.Slide1, new[] {"Henry: Welcome to the club, Boss. The team is young, the stadium is small and the bank account is thin.\nOliver: Nothing a few wins won’t fix!\nBoss: Then let’s start winning."}},
            {NonFunctioningSlide.Slide2, new[] {"Henry: Two losses in a row, Boss. The fans are getting restless.\nOliver: Either we buy better players or we find a better coach.\nBoss: Fine. What will it be?"}},
            {NonFunctioningSlide.Slide3, new[] {"Oliver: Champions! Look at those shirts on the podium, Boss!\nBoss: Enjoy it tonight, lads. Tomorrow we start again."}},
            {NonFunctioningSlide.Slide4, new[] {"Henry: {0} asked for a word, Boss. He says he is ready to give everything for this shirt.\nBoss: Good. Tell him the whole club is watching."}},
            {NonFunctioningSlide.Slide5, new[] {"Boss: I’ll take the call."}},
            {NonFunctioningSlide.Slide6, new[] {"Oliver: Five wins in a row! The papers can’t stop writing about us.\nBoss: Keep your feet on the ground, gentlemen. The season is long."}},
            {NonFunctioningSlide.Slide7, new[] {"Henry: Have you seen {0} in training lately? The lad is on fire.\nBoss: Keep an eye on him. He may be the key to this season."}},
            {NonFunctioningSlide.Slide8, new[] {"Oliver: Four losses in a row, Boss. This can’t go on.\nHenry: We need fresh blood, and the transfer market is full of hungry players.\nBoss: Then let’s go shopping."}},
            {NonFunctioningSlide.Slide9, new[] {"Boss: A new division, a new challenge."}},
            {NonFunctioningSlide.Slide10, new[] {"Boss: We did it! Champions of the Premier League!\nHenry: {0} says he wants to frame his shirt.\nOliver: From the bottom to the top, and nobody believed in us. Game over, Boss - you won it all."}},
        };

        #endregion
    }
}
