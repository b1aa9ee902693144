/*
 * Holds one shared instance of each game config section as static fields, plus the client version
 * values. The sections are created when the class is first used, and the static constructor then
 * fills in the version from a resource.
 */
using System;

using UnityEngine;

using FootbalTycoon.Configs;

namespace FootbalTycoon
{
    public static class AppConfig
    {
        #region Constants
        
        /// <summary>
        /// Starts empty and is replaced in the static constructor by the text of the "Version"
        /// TextAsset when one is found.
        /// </summary>
        public static readonly string ClientVersion      = string.Empty;
        /// <summary>
        /// Readonly and never assigned in the static constructor, so it stays 0.
        /// </summary>
        public static readonly int    ClientDataVersion  = 0;

        /// <summary>
        /// These fields are public and not readonly, so any code can swap a section instance. Code
        /// that cached the old reference keeps using the old object.
        /// </summary>
        public static AdConfig                 Ads                = new AdConfig();
        public static ColorsConfig             Colors             = new ColorsConfig();
        public static CupConfig                Cup                = new CupConfig();
        public static FansConfig               Fans               = new FansConfig();
        public static FundRaiserConfig         FundRaiser         = new FundRaiserConfig();
        public static FlurryConfig             Flurry             = new FlurryConfig();
        public static GeneralConfig            General            = new GeneralConfig();
        public static InAppConfig              InApp              = new InAppConfig();
        public static LeaguesConfig            Leagues            = new LeaguesConfig();
        public static MatchConfig              Match              = new MatchConfig();
        public static NewsConfig               News               = new NewsConfig();
        public static NotificationsConfig      Notifications      = new NotificationsConfig();
        public static PlayersConfig            Players            = new PlayersConfig();
        public static PracticeConfig           Practice           = new PracticeConfig();
        public static HorseRacingConfig        HorseRacing        = new HorseRacingConfig();
        public static SponsorsConfig           Sponsors           = new SponsorsConfig();
        public static StadiumFacilitiesConfig  StadiumFacilities  = new StadiumFacilitiesConfig();
        public static TeamConfig               Team               = new TeamConfig();
        public static TextsConfig              Texts              = new TextsConfig();
        public static ReviewConfig             Review             = new ReviewConfig();
        public static LuxuryConfig             Luxury             = new LuxuryConfig();
        public static OffersConfig             Offers             = new OffersConfig();
        public static LoansConfig              Loans              = new LoansConfig();
        public static InvestmentsConfig        Investments        = new InvestmentsConfig();
        public static UnexpectedExpensesConfig UnexpectedExpenses = new UnexpectedExpensesConfig();
        public static TransferMarketConfig     TransferMarket     = new TransferMarketConfig();
        #endregion

        #region Initialization
        /// <summary>
        /// Static field initializers run before this body, so every section object already exists
        /// when the version is read.
        /// </summary>
        static AppConfig()
        {
            // Resources.Load returns null for a missing asset. As a Unity API it has to run on the
            // main thread, so the first access to AppConfig must happen there.
            TextAsset versionAsset = Resources.Load<TextAsset>("Version");
            // When the project has no "Version" text asset, ClientVersion keeps its initializer.
            if (null != versionAsset)
            {
                // The asset text is used as is, without trimming, so a trailing newline in the
                // file stays in the version string.
                ClientVersion = versionAsset.text;
            }
        }
        #endregion
    }
}
