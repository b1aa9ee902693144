using System;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.Network;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Tutorial;
using SyroLio.Core;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using SyroLio.Facebook;
using SyroLio.UI;

namespace FootbalTycoon.States
{
    /// <summary>
    /// Loads the app model and each of its parts from Documents, or starts a new game when there
    /// is no saved user, hands the model on, applies the saved sound settings and sign-in, and makes
    /// the app ready.
    /// </summary>
    public sealed class AppInitializeState : StateCommand
    {
        #region Methods

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            var app = MonoSingleton<AppController>.Instance;
            // After a game reset the app already holds the new model that the reset built.
            var model = app.Model ?? Load(new UpdatedAppModel());

            model.StadiumFacilities = Load(model.StadiumFacilities);
            model.Championships = Load(model.Championships);
            model.Sponsors = Load(model.Sponsors);
            model.UserNews = Load(model.UserNews);
            model.Team = Load(model.Team);
            model.Fans = Load(model.Fans);
            model.Trophies = Load(model.Trophies);
            model.Settings = Load(model.Settings);
            model.AppReviewData = Load(model.AppReviewData);
            model.InAppData = Load(model.InAppData);
            model.Flurry = Load(model.Flurry);
            model.Offers = Load(model.Offers);
            model.Loans = Load(model.Loans);
            model.Investments = Load(model.Investments);
            model.TransferMarket = Load(model.TransferMarket);

            // The sponsors judge the fans the app holds, not the copy saved with them.
            model.Sponsors.Fans = model.Fans;
            model.Sponsors.ActiveSponsors.ForEach(sponsor => sponsor.Fans = model.Fans);
            model.Sponsors.SponsorsTable.ForEach(sponsor => sponsor.Fans = model.Fans);

            if (UserProfile.IsExists(StorageType.Documents, UserProfile.GetName()))
                model.User = Load(model.User);
            else
                CreateGame(model, DateTime.Now.Date);

            app.ApplyModel(model);
            model.Settings.SetMusicActive(model.Settings.MusicEnabled);
            model.Settings.SetEffectsActive(model.Settings.SoundEffectsEnabled);
            if (model.User.IsFacebookLoged && !MonoSingleton<FacebookService>.Instance.IsLoggedIn)
                MonoSingleton<NetworkController>.Instance.Login();
            UIManager.AddHandler(app);
            UIManager.AddHandler(MonoSingleton<TutorialManager>.Instance);

            FinishCommand();
            app.StateMachine.ApplyState<AppReadyState>();
        }

        /// <summary>
        /// A new game: the user's club starts in the first league with the new profile, sponsors,
        /// transfer market, trophies and offers, and every part is saved.
        /// </summary>
        private static void CreateGame(UpdatedAppModel model, DateTime currentDate)
        {
            var names = PlayerService.GetRandomName();

            model.Team = new Team { Name = names[1], Coach = Coach.CreateCoach(), Jersey = League.CreateRandomJersey() };
            foreach (var position in new[] { TeamPosition.Main, TeamPosition.Reserve })
                foreach (var role in League.kRivalRoles)
                    model.Team.Players.Add(Player.CreatePlayer(role, PlayerRole.None, 1, model.Team, currentDate, position));
            model.Fans.Amount = AppConfig.Fans.StartingAmount;
            model.Championships.Championship = League.CreateLeague(currentDate, null, model.Team);
            model.User = UserProfile.CreateUserProfile(names[0], names[1], currentDate, model.Championships.Championship);
            model.Sponsors = UserSponsors.CreateSponsors(currentDate, model.Fans);
            model.TransferMarket = UserTransferMarket.CreateTransferMarket(currentDate);
            model.Trophies = UserTrophies.CreateUserTrophies();
            model.Offers = UserOffers.CreateOffers();

            model.Save();
            model.User.Save(StorageType.Documents);
            model.StadiumFacilities.Save(StorageType.Documents);
            model.Championships.Save(StorageType.Documents);
            model.Sponsors.Save(StorageType.Documents);
            model.UserNews.Save(StorageType.Documents);
            model.Team.Save(StorageType.Documents);
            model.Fans.Save(StorageType.Documents);
            model.Trophies.Save(StorageType.Documents);
            model.Settings.Save(StorageType.Documents);
            model.AppReviewData.Save(StorageType.Documents);
            model.Offers.Save(StorageType.Documents);
            model.Loans.Save(StorageType.Documents);
            model.Investments.Save(StorageType.Documents);
            model.TransferMarket.Save(StorageType.Documents);
        }

        /// <summary>
        /// The saved part, or the given one when nothing is saved.
        /// </summary>
        private static T Load<T>(T part) where T : UnityConfig<T, JSonSerializationPolicy>, new()
        {
            var name = UnityConfig<T, JSonSerializationPolicy>.GetName();
            return UnityConfig<T, JSonSerializationPolicy>.IsExists(StorageType.Documents, name)
                ? UnityConfig<T, JSonSerializationPolicy>.Load(StorageType.Documents, name)
                : part;
        }

        #endregion
    }
}
