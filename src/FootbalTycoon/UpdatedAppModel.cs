/*
 * App-wide model saved as JSON through UnityConfig in Documents storage. Besides DataVersion, it
 * holds DebugData, an interstitial grace period, the tutorial-finished flag and a match-result
 * interstitial counter. The fields marked NonSerialized hold the game's domain objects and are
 * filled with new objects in the constructor. Instance reaches the model that AppController holds,
 * so it only works once that singleton exists. TutorialManager sets TutorialFinished through that
 * model and then calls Save.
 */
using FootbalTycoon.Components.Flurry;
using FootbalTycoon.Domain;
using JetBrains.Annotations;
using SyroLio.Core;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using System;

namespace FootbalTycoon
{
    public sealed class UpdatedAppModel : UnityConfig<UpdatedAppModel, JSonSerializationPolicy>
    {
        public int DataVersion;

        public DebugData DebugData;
        public float PracticeInterstitialGracePeriod;
        public bool TutorialFinished;
        public int MatchResultInterstitialCounter;

        /// <summary>
        /// The NonSerialized fields from here on are set by the constructor, not read from the
        /// model's own JSON.
        /// </summary>
        [NonSerialized]
        public UserProfile User;

        [NonSerialized]
        public StadiumFacilities StadiumFacilities;

        [NonSerialized]
        public UserChampionships Championships;

        [NonSerialized]
        public UserSponsors Sponsors;

        [NonSerialized]
        public UserNews UserNews;

        [NonSerialized]
        public Team Team;

        [NonSerialized]
        public Fans Fans;

        [NonSerialized]
        public UserTrophies Trophies;

        [NonSerialized]
        public GameSettings Settings;

        [NonSerialized]
        public AppReviewData AppReviewData;

        [NonSerialized]
        public InAppData InAppData;

        [NonSerialized]
        public FlurryData Flurry;

        [NonSerialized]
        public UserOffers Offers;

        [NonSerialized]
        public UserLoans Loans;

        [NonSerialized]
        public UserInvestments Investments;

        [NonSerialized]
        public UserTransferMarket TransferMarket;

        /// <summary>
        /// Assigns every object field, including the serialized DebugData, so none of them is null
        /// after construction. The numeric and bool fields start at their defaults.
        /// </summary>
        public UpdatedAppModel()
        {
            User = new UserProfile();
            Championships = new UserChampionships();
            StadiumFacilities = new StadiumFacilities();
            Sponsors = new UserSponsors();
            UserNews = new UserNews();
            Trophies = new UserTrophies();
            Settings = new GameSettings();
            Flurry = new FlurryData();
            AppReviewData = new AppReviewData();
            InAppData = new InAppData();
            DebugData = new DebugData();
            Team = new Team();
            Fans = new Fans();
            Offers = new UserOffers();
            Loans = new UserLoans();
            Investments = new UserInvestments();
            TransferMarket = new UserTransferMarket();
        }

        public static UpdatedAppModel Instance
        {
            // Returns whatever model AppController holds, not necessarily one made by Create.
            get { return MonoSingleton<AppController>.Instance.Model; }
        }

        public void Save()
        {
            // Always writes to Documents storage, the same place TutorialManager's progress is
            // saved.
            Save(StorageType.Documents);
        }

        public static UpdatedAppModel Create()
        {
            // The new model is unsaved and is not what Instance returns.
            return new UpdatedAppModel();
        }
    }
}
