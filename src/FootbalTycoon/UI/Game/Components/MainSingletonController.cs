/*
 * Keeps the loaded game model and a set of sub-controllers built lazily from it, and drives the
 * season from game-time ticks. UpdateTime pushes the clock into each sub-model, then runs a chain
 * of status checks that log news or open pop-ups; one of them, UpdateNextMatchStatus, starts the
 * match flow through StartNextMatch. A played or sold match goes through ApplyMatchResult and
 * UpdateAfterMatch, which update league counters, roll a finished championship over via
 * UpdateChampionships, and save. UpdateCurrentRoundResult can re-resolve the last round, using
 * _championshipRolledOver and OldChampionship to undo a rollover first. ShowMatchResultsWindows
 * then shows the outcome and clears both, so Model must be set before any method but UpdateTime is
 * called.
 */
using System;
using FootbalTycoon.Components;
using FootbalTycoon.Components.Flurry;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.Network;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.PopUps.ChampionshipRoundResultPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.GameDisqualificationPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.InsufficientPlayersWarningPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.SellGameOfferPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.TrainingSessionOfferPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.UnreadNewsPopUp;
using FootbalTycoon.UI.Game.Components.Windows.BankruptcyWindow;
using FootbalTycoon.UI.Game.Components.Windows.CupWindow;
using FootbalTycoon.UI.Game.Components.Windows.GamePreparationWindow;
using FootbalTycoon.UI.Game.Components.Windows.LeagueWindow;
using FootbalTycoon.UI.Game.Components.Windows.LeagueWindow.LadderTab;
using FootbalTycoon.UI.Game.Components.Windows.UnexpectedExpensesWindow;
using SyroLio.Core;
using UnityEngine;
using FootbalTycoon.UI.Game.Components.Windows.SlidesWindow;
using FootbalTycoon.UI.Game.Components.PopUps.LeagueChangedPopUp;
using SyroLio.UI.Commands;
using FootbalTycoon.UI.Game.Components.PopUps.CupResultPopUp;
using System.Linq;
using SyroLio.Network;
using FootbalTycoon.Network.Models;
using FootbalTycoon.UI.Game.Components.PopUps.FormationResetWarningPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.BankruptcyWarningPopUp;
using FootbalTycoon.Data;
using FootbalTycoon.UI.Game.Components.PopUps.TravelScreenPopUp;

namespace FootbalTycoon.UI.Game.Components
{
    public sealed class MainSingletonController : MonoSingleton<MainSingletonController>
    {
        /// <summary>
        /// Cache behind TeamController; set to null whenever Model is replaced.
        /// </summary>
        private TeamController _teamController;

        /// <summary>
        /// Built on first use from the Model current at that time; reading it while Model is null
        /// throws a NullReferenceException when Model.Team is read.
        /// </summary>
        private TeamController TeamController =>
            _teamController ?? (_teamController = new TeamController(Model.Team));


        private FansController _fansController;

        private FansController FansController =>
            _fansController ?? (_fansController = new FansController(Model.Fans));


        private UserSponsorsController _userSponsorsController;

        private UserSponsorsController UserSponsorsController =>
            _userSponsorsController ?? (_userSponsorsController = new UserSponsorsController(Model.Sponsors));


        private TransferMarketController _transferMarketController;

        private TransferMarketController TransferMarketController =>
            _transferMarketController ?? (_transferMarketController = new TransferMarketController(Model.TransferMarket));


        private ChampionshipsController _championshipsController;

        /// <summary>
        /// Wraps the championship that is current at first access; only the Model setter drops this
        /// cache.
        /// </summary>
        public ChampionshipsController ChampionshipsController =>
            _championshipsController ?? (_championshipsController = new ChampionshipsController(Model.Championships.Championship));


        public UpdatedAppModel Model
        {
            get { return _model; }
            set
            {
                // Every cached controller is cleared so the next access builds one around the new
                // model's parts instead of the old one's.
                _model = value;
                _teamController = null;
                _fansController = null;
                _userSponsorsController = null;
                _transferMarketController = null;
                _championshipsController = null;
            }
        }


        private UpdatedAppModel _model;
        /// <summary>
        /// Set by UpdateAfterMatch when the championship has finished, and cleared by
        /// UpdateCurrentRoundResult after it undoes the rollover or by ShowMatchResultsWindows; it
        /// is a plain field and is not saved with the model.
        /// </summary>
        private bool _championshipRolledOver;

        // Time

        public void UpdateTime(DateTime currentDate)
        {
            // UpdateTime is the only public entry here that tolerates a missing model; the others
            // read Model without a check.
            if (Model == null)
            {
                return;
            }

            // The user's clock is set first so every check below compares against the new time.
            Model.User.CurrentGameTime = currentDate;

            // Sub-models advance before the status checks so those checks read the advanced state.
            TeamController.UpdateTime(currentDate);
            FansController.UpdateTime(currentDate);
            UserSponsorsController.UpdateTime(currentDate);
            Model.Investments.UpdateTime(currentDate);

            // Order matters: most checks below open a window only when PopUpController reports
            // none active, so once an earlier check opens one (for example the match flow from
            // UpdateNextMatchStatus), later ones wait for a later tick; the insufficient-players
            // check instead closes every window.
            UpdateRetiredSponsorStatus();
            UpdateInsufficientPlayersStatus();
            UpdateNextMatchStatus();
            UpdateBankruptcyStatus();
            UpdateBankruptcyWarningStatus();
            UpdateUnexpectedExpenseStatus();
            UpdateStadiumFacilityUpgradeStatus();
            UpdateFundingStatus();
            UpdateUnreadNews();
            UpdateTeamFormationStatus();
            // One change notification for the whole tick, after all the updates.
            Model.User.SetChanged();
        }

        public void UpdateTransferMarket(DateTime currentDate, int seconds)
        {
            // Kept apart from UpdateTime and takes an elapsed seconds count, so the caller decides
            // how often the market advances.
            TransferMarketController.UpdateTime(currentDate, seconds);
        }

        // Sponsors

        public void HireSponsor(Sponsor newSponsor)
        {
            // The sponsor contract starts at the current game time, not at real time.
            UserSponsorsController.HireSponsor(newSponsor, Model.User.CurrentGameTime);

            // Only jersey sponsors change the team's jersey; the company enum is passed as its
            // integer index.
            if (newSponsor.Type == SponsorType.Jersey)
            {
                TeamController.NewJerseySponsorHired((int) newSponsor.Company);
            }
        }

        // Sell player
        public void SellPlayer(Player player)
        {
            // Proceeds are the player's price minus one season's wage, credited as computed: a
            // price of 500000 with a wage of 120000 adds 380000.
            long sellPrice = player.GetPrice() - player.GetSeasonWage();
            TeamController.SellPlayer(player);
            UserService.AddMoney(sellPrice);
        }

        // Sell player
        public void SellPlayer(Player player, long price)
        {
            // Same as the other overload, but the agreed price replaces player.GetPrice().
            long sellPrice = price - player.GetSeasonWage();
            TeamController.SellPlayer(player);
            UserService.AddMoney(sellPrice);
        }

        // Purchase player
        public void PurchasePlayer(Player player, long price)
        {
            // The bought player is copied into a new player bound to the user's team and the
            // current time; the price is taken after the player is added, with no balance check
            // here.
            var newPlayer = Player.CreatePlayer(player, Model.Team, Model.User.CurrentGameTime);
            AddNewPlayer(newPlayer);
            UserService.ConsumeMoney(price);
        }

        public void AddNewPlayer(Player player)
        {
            TeamController.AddNewPlayer(player);
        }

        public void MoveToReserve(Player player)
        {
            TeamController.MoveToReserve(player);
        }

        public void AddToTeam(Player player, TeamPosition position)
        {
            TeamController.AddToTeam(player, position);
        }

        public void ReplacePlayer(Player player, Player newPlayer)
        {
            TeamController.ReplacePlayer(player, newPlayer);
        }

        // Transfer market

        public void MakeBidOnPlayer(TransferMarketOffer offer)
        {
            // The full offer price is charged when the bid is placed, before the market controller
            // records it.
            UserService.ConsumeMoney(offer.TotalPrice);
            TransferMarketController.Bid(offer, Model.Team);
        }

        public void CancelBid(TransferMarketOffer offer)
        {
            // The refund is the offer's CurrentPrice and is credited before the controller
            // withdraws the bid.
            UserService.AddMoney(offer.CurrentPrice);
            TransferMarketController.CancelBid(offer, Model.Team);
        }

        // Luxury

        public void PurchaseLuxuryItem(LuxuryItemType type)
        {
            // At the top level a purchase has no effect at all, so no points are added.
            if (Model.User.PopularityLevel >= AppConfig.Luxury.MaxPopularityLevel)
            {
                return;
            }

            // Points come from the item type's configured popularity value.
            Model.User.PopularityPoints += AppConfig.Luxury.LuxuryItemInfoByType[type].Popularity;

            var popularityRequirement = AppConfig.Luxury.PopularityInfoByLevel[Model.User.PopularityLevel].PopularityRequirement;

            // Overflow carries across levels: at level 2 needing 100, with 90 points plus a
            // 150-point item, 240 becomes level 3 with 140; if level 3 needs 120, that becomes
            // level 4 with 20. PopularityInfoByLevel must hold an entry for MaxPopularityLevel
            // too, because it is read right after the level reaches it.
            while (Model.User.PopularityPoints >= popularityRequirement &&
                   Model.User.PopularityLevel < AppConfig.Luxury.MaxPopularityLevel)
            {
                Model.User.PopularityPoints -= popularityRequirement;
                Model.User.PopularityLevel++;
                popularityRequirement = AppConfig.Luxury.PopularityInfoByLevel[Model.User.PopularityLevel]
                    .PopularityRequirement;
            }

            // Once the top level is reached, the points are pinned at 1 whatever overflow was
            // left.
            if (Model.User.PopularityLevel == AppConfig.Luxury.MaxPopularityLevel)
            {
                Model.User.PopularityPoints = 1;
            }
        }

        // Hire coach

        public void ReplaceCoach()
        {
            // The coach price is read only after the new coach is installed and the fans have
            // reacted, so it reflects the team as it is after the change.
            FlurryController.Instance.LogCoachReplace();
            NewsService.LogNews(NewsEventType.NewCoach);
            TeamController.PurchaseCoach(Coach.CreateCoach(), Model.User.CurrentGameTime);
            FansController.NewCoachHired(Model.Team);
            UserService.ConsumeMoney(Model.Team.GetCoachReplacePrice());
        }

        // New match

        public void PlayNextMatch(Match nextMatch, float pregameBonus)
        {
            FlurryController.Instance.LogLeagueStarted();

            // The bonus goes to whichever side the user's team is on, matched by team Id.
            if (nextMatch.HomeTeam.Id == Model.Team.Id)
            {
                nextMatch.HomeTeamPregameBonus = pregameBonus;
            }
            else
            {
                nextMatch.AwayTeamPregameBonus = pregameBonus;
            }

            // The round is consumed before the result is applied, and UpdateAfterMatch runs last
            // so it sees both changes.
            Model.Championships.Championship.ConsumeCurrentRound(Model.Team);
            ApplyMatchResult(nextMatch.MatchResult);
            UpdateAfterMatch();
        }

        public void SellNextMatch(Match nextMatch)
        {
            // A sold match skips the pregame bonus but otherwise follows the same result and
            // post-match steps as PlayNextMatch.
            Model.Championships.Championship.ConsumeCurrentRoundSell(Model.Team);
            ApplyMatchResult(nextMatch.MatchResult);
            UpdateAfterMatch();
        }

        private void UpdateAfterMatch()
        {
            // All the offer, accident and slide counters below advance only after league matches;
            // cup matches skip them.
            if (Model.Championships.Championship is League)
            {
                if (AppConfig.Team.TransferOfferByRoundIndexes.Contains(Model.Championships.Championship.CurrentRound))
                {
                    Model.User.GenerateTransferOffers(Model.User, Model.Team);
                }

                // Insider and bribe counters are not reset here, so with the equality test each
                // flag is raised only on the match where the counter equals its configured value;
                // the training, accident, cleaning and sell counters return to 0 and trigger again
                // after each full cycle.
                Model.User.InsiderOfferRound++;
                if (Model.User.InsiderOfferRound == AppConfig.Offers.InsiderOfferGames)
                {
                    Model.User.IsInsiderOffer = true;
                }

                Model.User.OpenTrainingRound++;
                if (Model.User.OpenTrainingRound == AppConfig.Offers.TrainingOfferGames)
                {
                    Model.User.IsTrainingOffer = true;
                    Model.User.OpenTrainingRound = 0;
                }

                Model.User.UnexpectedAccidentRound++;
                if (Model.User.UnexpectedAccidentRound == AppConfig.UnexpectedExpenses.UnexpectedAccidentGames)
                {
                    Model.User.IsUnexpectedAccident = true;
                    Model.User.UnexpectedAccidentRound = 0;
                }

                Model.User.BribeOfferRound++;
                if (Model.User.BribeOfferRound == AppConfig.Offers.BribeOfferGame)
                {
                    Model.User.IsBribeOffer = true;
                }

                // The press conference and internet update flags are tied to fixed rounds 1 and 8
                // of the league.
                if (Model.Championships.Championship.CurrentRound == 1)
                {
                    Model.User.isPressConferenceOffer = true;
                }

                if (Model.Championships.Championship.CurrentRound == 8)
                {
                    Model.User.isInternetUpdated = true;
                }

                // Two horse-racing counters advance together; either reaching its configured value
                // raises the offer, but only the repeating counter is reset, so the start counter
                // can trigger once.
                Model.User.HorseRacingOfferRoundStart++;
                Model.User.HorseRacingOfferRound++;
                if (Model.User.HorseRacingOfferRound == AppConfig.Offers.HorseRacingRound || 
                    Model.User.HorseRacingOfferRoundStart == AppConfig.Offers.HorseRacingRoundStart)
                {
                    Model.User.HorseRacingOfferRound = 0;
                    Model.User.isHorseRacingOffer = true;
                }

                Model.User.StadiumCleaningOfferRound++;
                if (Model.User.StadiumCleaningOfferRound == AppConfig.Offers.StadiumCleaningOfferGame)
                {
                    Model.User.isCleaningStadium = true;
                    Model.User.StadiumCleaningOfferRound = 0;
                }

                // This counter counts down, and the flag is raised only when it reaches exactly 0
                // while the fans are not already cheering; below 0 it keeps falling without
                // triggering.
                Model.User.CheeringFansRound--;
                if (!Model.User.IsCheeringFans && Model.User.CheeringFansRound == 0)
                {
                    Model.User.IsCheeringFans = true;
                }

                Model.User.SellOfferRound++;
                if (Model.User.SellOfferRound == AppConfig.Offers.SellGameOfferGames)
                {
                    Model.User.IsSellGameOffer = true;
                    Model.User.SellOfferRound = 0;
                }

                // Only the window model is built here; UpdateUnexpectedExpenseStatus shows it on a
                // later tick when no other window is open.
                if (Model.User.UnexpectedExpensesRounds.Contains(Model.Championships.Championship.CurrentRound))
                {
                    Model.User.PendingUnexpectedExpenses =
                        UnexpectedExpensesWindowModel.CreateUnexpectedExpenseWindowModel(Model.User);
                }

                // Projected season balance: sponsor income plus per-game fan income times the
                // round count, minus wages, the active loan's debt plus season interest, and
                // unexpected expenses. For example 1,000,000 + 20,000 × 30 − 1,200,000 − (300,000
                // + 50,000) − 100,000 = −50,000, which raises the warning at the EndSeasonWarning
                // round.
                var income = Model.Sponsors.GetIncomePerSeason() + Model.Fans.GetIncomePerGame() * Model.Championships.Championship.Rounds.Count;
                var wages = Model.Team.SeasonWages;
                var loanFee = (Model.Loans.ActiveLoan?.DebtAmount ?? 0) + Model.Loans.InterestSeason;
                var unexpectedExpenses = Model.User.UnexpectedExpensesSeason;
                var difference = income - wages - loanFee - unexpectedExpenses;

                if (Model.Championships.Championship.CurrentRound == AppConfig.General.EndSeasonWarning && difference < 0)
                {
                    Model.User.isProfitLossWarning = true;
                }

                // Slide 5_3 is tied to a loss projection at round 7, and slide 7 to round 5; both
                // check their shown flags so each is raised once.
                if (!Model.User.IsSlide5_3SeasonShown && difference < 0 && Model.Championships.Championship.CurrentRound == 7)
                {
                    Model.User.IsSlide5_3 = true;
                }

                if (!Model.User.SlideShown[NonFunctioningSlide.Slide7] && Model.Championships.Championship.CurrentRound == 5)
                {
                    Model.User.IsSlide7 = true;
                }
            }

            // The flag lets UpdateCurrentRoundResult undo the season rollover that
            // UpdateChampionships is about to perform.
            if (Model.Championships.Championship.IsFinished)
            {
                _championshipRolledOver = true;
            }

            // The round count is still read from the just-played championship, because the
            // rollover only happens on the next call.
            if (Model.Championships.Championship.CurrentRound % AppConfig.General.RandomNewsMatches == 0)
            {
                NewsService.LogNews(NewsEventType.RandomNews);
            }

            // A finished championship is replaced here, so everything after this line reads the
            // new one, including NextRoundTime.
            UpdateChampionships();

            // The player-count check is scheduled a fixed delta before the next round starts.
            Model.User.PlayerQuantityCheckTime =
                Model.Championships.Championship.NextRoundTime.Subtract(AppConfig.Team.PlayerQuantityCheckTimeDelta);
            // Cleared so they are worked out again for the next opponent; travel must be redone
            // before every match.
            Model.User.NextMatchOpponentName = string.Empty;
            Model.User.TeamLadderSpot = null;
            Model.User.IsTraveled = false;

            // Fitness drops after every match but is clamped: 0.6 − 0.15 = 0.45 becomes 0.5 if
            // MinFitness is 0.5.
            float fitness = Model.Team.FitnessCoef - AppConfig.Practice.FitnessDrop;
            Model.Team.FitnessCoef = fitness < AppConfig.Practice.MinFitness ? AppConfig.Practice.MinFitness : fitness;
            Model.Team.IsFitnessDone = false;
            foreach (Player player in Model.Team.Players)
            {
                player.IsTrainingDone = false;
            }

            // Loan and general offers are regenerated for the new round before every part of the
            // model is saved.
            Model.Loans.AvailableLoans = UserLoans.CreateLoanOffers(Model.User, Model.Championships);
            Model.Offers = UserOffers.CreateOffers();
            Model.Offers.Save();
            Model.Loans.Save();
            Model.Team.Save();
            Model.User.Save();
            Model.Championships.Save();
        }

        public void UpdateChampionships()
        {
            // Does nothing unless the current championship is finished, so it can be called after
            // every match.
            if (Model.Championships.Championship.IsFinished)
            {
                Model.Loans.InterestSeason = 0;
                Model.Loans.Save();
                // The finished championship is kept for UpdateCurrentRoundResult to restore and
                // for ShowMatchResultsWindows to report.
                Model.Championships.OldChampionship = Model.Championships.Championship;
                if (Model.Championships.Championship is League oldLeague)
                {
                    // The next league is derived from the finished one; the trophy place is the
                    // zero-based ladder spot plus one, so spot 0 gives place 1.
                    var league = League.CreateLeague(Model.User.CurrentGameTime, oldLeague, Model.Team);

                    Model.Trophies.AddTrophy(Trophy.CreateTrophy(oldLeague.Division,
                        oldLeague.GetTeamLadderSpot(Model.Team) + 1, Model.User.CurrentGameTime.Year));

                    // On promotion a cup is played first, and the league is created later from the
                    // cup's origin league in the cup branch below.
                    Model.Championships.Championship = league.Division > oldLeague.Division
                        ? (Championship) Cup.CreateCup(Model.User.CurrentGameTime, oldLeague)
                        : league;

                    // A higher Division value counts as a promotion; the news type is used only
                    // for the analytics log.
                    var promotionStatus = league.Division < oldLeague.Division ? NewsEventType.LeagueDemotion
                        : league.Division > oldLeague.Division ? NewsEventType.LeaguePromotion
                        : NewsEventType.LeagueUnchanged;

                    // A season reset and the wage charge happen only on a league rollover, and
                    // UpdateCurrentRoundResult refunds that wage if it undoes it.
                    Model.User.NewSeasonReset(Model.Championships.Championship);
                    UserService.ConsumeMoney(Model.Team.SeasonWages);
                    FlurryController.Instance.LogLeagueFinished(promotionStatus);
                }
                else
                {
                    // Any non-league championship is cast to Cup, so these are the only two kinds
                    // expected here.
                    var cup = (Cup) Model.Championships.Championship;

                    Model.Trophies.ClearLastTrophy();

                    int place = cup.GetTeamPlace(Model.Team);

                    // A trophy is added only for places up to CupPrizePlaces; otherwise the team
                    // ends the cup with none.
                    if (place <= AppConfig.Cup.CupPrizePlaces)
                    {
                        Model.Trophies.AddTrophy(Trophy.CreateTrophy(place, Model.User.CurrentGameTime.Year));
                    }

                    // After a cup, the league is created from the league the cup was built from.
                    Model.Championships.Championship =
                        League.CreateLeague(Model.User.CurrentGameTime, cup.OriginLeague, Model.Team);
                }

                Model.SetChanged();
            }
        }

        /// <summary>
        /// Re-resolves the current match result. If a rollover happened after the last match, it is
        /// reverted first: the last trophy is removed, a league's season wages are given back and the
        /// old championship restored. The result is then recomputed and UpdateChampionships rolls
        /// over again.
        /// </summary>
        public void UpdateCurrentRoundResult()
        {
            // The undo must run before UpdateCurrentMatchResult so the result is recomputed on the
            // finished championship, not on its successor.
            if (_championshipRolledOver)
            {
                _championshipRolledOver = false;
                Model.Trophies.RemoveLastTrophy();
                Model.Championships.Championship = Model.Championships.OldChampionship;
                Model.Championships.OldChampionship = null;
                if (Model.Championships.Championship is League)
                {
                    Model.User.AddMoney(Model.Team.SeasonWages);
                }
                Model.SetChanged();
            }

            // After recomputing, the user's match is looked up in the round that
            // GetLastCupCurrentRound returns.
            Model.Championships.Championship.UpdateCurrentMatchResult();

            var currentRound = Model.Championships.Championship.GetLastCupCurrentRound();

            var match = Model.Championships.Championship.Rounds[currentRound].GetMatchByTeam(Model.Team);

            // News and team state are replaced, then the championship can roll over again; the
            // flag is not set here, so a second call does not undo this rollover.
            UpdateMatchResult(match.MatchResult);
            UpdateChampionships();

            // These slide checks read the league's results; after a cup match, or when a promotion
            // has just put a cup first, none of them applies.
            if (!Model.User.SlideShown[NonFunctioningSlide.Slide2] && (Model.Championships.Championship as League)?.GetLeagueTeam(Model.Team).GetConsecutiveResult(MatchResultType.Loss) >= 2)
            {
                Model.User.IsSlide2 = true;
            }

            if (!Model.User.SlideShown[NonFunctioningSlide.Slide6] && (Model.Championships.Championship as League)?.GetLeagueTeam(Model.Team).GetConsecutiveResult(MatchResultType.Win) >= 5)
            {
                Model.User.IsSlide6 = true;
            }

            if (!Model.User.SlideShown[NonFunctioningSlide.Slide8] && (Model.Championships.Championship as League)?.GetLeagueTeam(Model.Team).GetConsecutiveResult(MatchResultType.Loss) >= 4)
            {
                Model.User.IsSlide8 = true;
            }

            // Cleared so the next-opponent display and ladder spot are worked out again for the
            // changed round.
            Model.User.NextMatchOpponentName = string.Empty;
            Model.User.TeamLadderSpot = null;
            Model.SetChanged();
            Model.Championships.Save();
            Model.User.Save();
        }

        public void ApplyMatchResult(MatchResult matchResult)
        {
            // The result type is taken from the user's side of the match, so the same result reads
            // as a win or a loss depending on the team.
            FlurryController.Instance.LogMatchEnd(matchResult.GetMatchResultType(Model.Team));

            // Only this match's news is cached, for UpdateMatchResult to take back.
            Model.UserNews.CacheNews.Clear();
            MatchResultType resultType = matchResult.GetMatchResultType(Model.Team);
            // Only wins and losses log news here; a draw logs neither.
            switch (resultType)
            {
                case MatchResultType.Win:
                    NewsService.LogNews(NewsEventType.GameWon, true);
                    break;

                case MatchResultType.Loss:
                    NewsService.LogNews(NewsEventType.GameLost, true);
                    break;
            }

            // The two zero-score checks are independent of the result type, so a 0–0 draw logs
            // both items.
            if (matchResult.GetOpponentTeamScore(Model.Team) == 0)
            {
                NewsService.LogNews(NewsEventType.GameWonZeroGoalsTaken, true);
            }

            if (matchResult.GetTeamScore(Model.Team) == 0)
            {
                NewsService.LogNews(NewsEventType.GameLostZeroGoals, true);
            }

            // Fan income is credited after the fans controller has applied the result, so it reads
            // the updated fans.
            TeamController.ApplyMatchResult(matchResult);
            FansController.ApplyMatchResult(matchResult, Model.Team);
            
            Model.User.AddMoney(FansController.Model.GetIncomePerGame());
            
            // Each match takes one loan payment and counts one instalment down; when
            // GamesTillPayment falls to 0 or below, the loan is settled.
            if (Model.Loans.ActiveLoan != null)
            {
                UserService.ConsumeMoney(Model.Loans.ActiveLoan.Payment);

                Model.Loans.ActiveLoan.MonthlyPay();

                if (Model.Loans.ActiveLoan.GamesTillPayment <= 0)
                {
                    Model.Loans.PayLoan(false);
                }
            }

            Model.Loans.Save();
        }

        public void UpdateMatchResult(MatchResult matchResult)
        {
            // Unlike ApplyMatchResult, this takes the cached news back and logs uncached items,
            // uses the team controller's update path, moves no money or loan payments, and then
            // tries to upload progress.
            NewsService.RemoveCacheNews();

            MatchResultType resultType = matchResult.GetMatchResultType(Model.Team);
            switch (resultType)
            {
                case MatchResultType.Win:
                    NewsService.LogNews(NewsEventType.GameWon);
                    break;

                case MatchResultType.Loss:
                    NewsService.LogNews(NewsEventType.GameLost);
                    break;
            }

            if (matchResult.GetOpponentTeamScore(Model.Team) == 0)
            {
                NewsService.LogNews(NewsEventType.GameWonZeroGoalsTaken);
            }

            if (matchResult.GetTeamScore(Model.Team) == 0)
            {
                NewsService.LogNews(NewsEventType.GameLostZeroGoals);
            }

            TeamController.UpdateMatchResult(matchResult);
            FansController.ApplyMatchResult(matchResult, Model.Team);
            NetworkController.Instance.TryUploadProgress();
        }


        public void ShowMatchResultsWindows()
        {
            // A full tick runs first, and then every window is closed, including any the tick
            // opened, before the result windows appear.
            UpdateTime(Model.User.CurrentGameTime);
            PopUpController.Instance.CloseAllWindows();

            // A non-null OldChampionship means a championship finished since the last display, so
            // its end-of-season result is shown instead of the round result.
            if (Model.Championships.OldChampionship != null)
            {
                if (Model.Championships.OldChampionship is League league)
                {
                    // The next league is rebuilt only to compare divisions and pick the pop-up; it
                    // is not stored.
                    var newLeague = League.CreateLeague(Model.User.CurrentGameTime, league, Model.Team);
                    var model = new LadderTabModel(league, Model.Team);

                    // Ladder spot 0 is first place, which raises slide 3.
                    if (league.GetTeamLadderSpot(Model.Team) == 0)
                    {
                        Model.User.IsSlide3 = true;
                    }

                    if (newLeague.Division < league.Division)
                    {
                        PopUpController.Instance.CreatePopUp<LeagueDemotedPopUpWindow>(model, newLeague.Division);
                    }
                    else if (newLeague.Division > league.Division)
                    {
                        PopUpController.Instance.CreatePopUp<LeaguePromotedPopUpWindow>(model, newLeague.Division);
                    }
                    else if(league.Division == DivisionType.Premier)
                    {
                        if (league.GetTeamLadderSpot(Model.Team) == 0 && !UpdatedAppModel.Instance.User.SlideShown[NonFunctioningSlide.Slide10])
                        {
                            MonoSingleton<SoundManager>.Instance.FadeMusic(MusicTheme.Slide, 0.5f, 0.3f);
                            UpdatedAppModel.Instance.User.SlideShown[NonFunctioningSlide.Slide10] =
                                true;
                            UpdatedAppModel.Instance.User.TimeFrozen = true;
                            PopUpController.Instance
                                .CreatePopUpWithModel<SlidesWindowController>(
                                    SlidesWindowModel.CreateSlidesWindowModel(NonFunctioningSlide.Slide10,
                                        UpdatedAppModel.Instance.User,
                                        UpdatedAppModel.Instance.Team, Model.Team.GetRandomPlayer(), DivisionType.D2,
                                        FiveSlideActivation.Activation1))
                                .Closed += _ =>
                            {
                                PopUpController.Instance.CreateOverlayWindowWithModel<LeagueWindowController>(
                                    LeagueWindowModel.CreateLeagueWindowModel(
                                        Model.Championships.Championship as League,
                                        MonoSingleton<AppController>.Instance.Model.Team,
                                        MonoSingleton<AppController>.Instance.Model.Trophies, LeagueWindowModel.kTrophiesTabIndex));
                                MonoSingleton<SoundManager>.Instance.PlayMusic(MusicTheme.Game);
                            };
                        }
                        else
                        {
                            PopUpController.Instance.CreatePopUp<PremierLeagueFinishedPopUpWindow>(model,
                                newLeague.Division);
                        }
                    }
                    else
                    {
                        PopUpController.Instance.CreatePopUp<LeagueUnchangedPopUpWindow>(model, newLeague.Division);
                    }
                }
                else
                {
                    var cup = (Cup) Model.Championships.OldChampionship;
                    var model = CupWindowModel.CreateCupWindowModel(cup,
                        Model.Team);

                    // Only first place counts as a cup victory; every other place shows the loss
                    // pop-up.
                    if (cup.GetTeamPlace(Model.Team) == 1)
                    {
                        PopUpController.Instance.CreatePopUp<CupVictoryPopUpWindow>(model);
                    }
                    else
                    {
                        PopUpController.Instance.CreatePopUp<CupLossPopUpWindow>(model);
                    }
                }
            }
            else
            {
                // Within a championship, the normal round summary is shown for the current
                // championship.
                PopUpController.Instance.CreatePopUpWithModel<ChampionshipRoundResultPopUpWindowController>(
                    ChampionshipRoundResultPopUpWindowModel.CreateChampionshipRoundResultPopUpWindowModel(Model.Team,
                        Model.Championships.Championship));
            }

            // Cleared so the end-of-championship pop-ups are not shown again, and so
            // UpdateCurrentRoundResult has nothing to restore afterward.
            Model.Championships.OldChampionship = null;
            _championshipRolledOver = false;
            Model.Championships.Save();
            Model.SetChanged();
        }

        // Popups

        private void UpdateBankruptcyStatus()
        {
            // While bankruptcy is pending, the window reopens on each tick that finds no active
            // window, and time stays frozen.
            Model.User.SetBankruptcy();

            if (Model.User.IsPendingBakruptcy && !PopUpController.Instance.AnyActiveWindows())
            {
                Model.User.TimeFrozen = true;
                PopUpController.Instance.CreatePopUp<BankruptcyWindowController>();
            }
        }

        private void UpdateBankruptcyWarningStatus()
        {
            // The warning is shown once: the Show flag blocks later ticks, and the
            // pending-bankruptcy time is set as it opens.
            if (Model.User.IsPendingBakruptcyWarning && !Model.User.IsPendingBakruptcyWarningShow &&
                !PopUpController.Instance.AnyActiveWindows())
            {
                Model.User.SetPendingBankruptcyTime();
                PopUpController.Instance.CreatePopUp<BankruptcyWarningPopUpWindowController>();
                Model.User.IsPendingBakruptcyWarningShow = true;
            }
        }

        private void UpdateUnexpectedExpenseStatus()
        {
            if (Model.User.PendingUnexpectedExpenses != null && !PopUpController.Instance.AnyActiveWindows())
            {
                // Shows the model that UpdateAfterMatch built for an unexpected-expense round.
                PopUpController.Instance.CreateOverlayWindowWithModel<UnexpectedExpensesWindowController>(Model.User.PendingUnexpectedExpenses);
            }
        }

        private void UpdateTeamFormationStatus()
        {
            if (Model.User.IsPendingFormationNotification && !PopUpController.Instance.AnyActiveWindows())
            {
                // The flag is cleared once the pop-up is opened, so the formation warning appears
                // a single time.
                PopUpController.Instance.CreatePopUp<FormationResetWarningPopUpWindowController>();
                Model.User.IsPendingFormationNotification = false;
            }
        }

        private void UpdateInsufficientPlayersStatus()
        {
            // Not held back by other windows: once the scheduled check time passes with too few
            // players, every window is closed to show the warning, after the check is marked
            // finished.
            if (Model.Team.InsufficientPlayers && Model.User.PlayerQuantityCheckTime <= Model.User.CurrentGameTime)
            {
                Model.User.QuantityCheckFinished();
                PopUpController.Instance.CloseAllWindows();
                PopUpController.Instance.CreatePopUp<InsufficientPlayerWarningPopUpWindowController>();
            }
        }

        private void UpdateStadiumFacilityUpgradeStatus()
        {
            // At most one news item per interval, because the timestamp moves to now: with 30 days
            // and last news on the 1st, the next is logged on the first tick on or after the 31st.
            if (Model.User.LastStadiumFacilityNewsTime.Add(AppConfig.General.RecommendedFacilityUpgradeFrequency) <=
                Model.User.CurrentGameTime)
            {
                Model.User.LastStadiumFacilityNewsTime = Model.User.CurrentGameTime;
                NewsService.LogNews(NewsEventType.NoStadidumFacilityUpgrades);
            }
        }

        private void UpdateFundingStatus()
        {
            // Same interval rule as the facility check, for the fundraiser reminder.
            if (Model.User.LastFundraiserTime.Add(AppConfig.General.RecommendedFundraiserFrequency) <=
                Model.User.CurrentGameTime)
            {
                Model.User.LastFundraiserTime = Model.User.CurrentGameTime;
                NewsService.LogNews(NewsEventType.FundingNotUsed);
            }
        }

        private void UpdateNextMatchStatus()
        {
            // The time to the next match is recomputed every tick, and PendingMatch hands control
            // to the match flow.
            Model.User.SetTimeTillNextMatch(Model.Championships.Championship);

            if (Model.User.PendingMatch)
            {
                StartNextMatch();
            }
        }

        private void UpdateRetiredSponsorStatus()
        {
            // Only the first retired jersey sponsor is checked; while one is listed, the jersey is
            // reset to the empty sponsor index on every tick.
            Sponsor retiredSponsor =
                Model.Sponsors.RetiredSponsors.FirstOrDefault(s => s.Type == SponsorType.Jersey);

            if (retiredSponsor != null)
            {
                TeamController.NewJerseySponsorHired(Jersey.kEmptySponsorIndex);
            }
        }

        private void UpdateUnreadNews()
        {
            // News pops up only when its scheduled time has passed, enough items are unread, no
            // window is open and the tutorial is done; the schedule is then reset.
            if (Model.User.NextNewsPopUpTime <= Model.User.CurrentGameTime &&
                Model.UserNews.UnreadNews.Count >= AppConfig.News.UnreadNewsThreshold &&
                !PopUpController.Instance.AnyActiveWindows()
                && MonoSingleton<AppController>.Instance.Model.TutorialFinished)
            {
                PopUpController.Instance.CreateOverlayWindowWithModel<UnreadNewsPopUpWindowController>(
                    UnreadNewsPopUpWindowModel.CreateUnreadNewsPopUpWindowModel(Model.UserNews.UnreadNews.Peek(),
                        Model.UserNews, Model.Team, true));
                Model.User.ResetNextNewsPopUpTime();
            }
        }

        // Match preparation

        private void StartNextMatch()
        {
            // Time is frozen before any window opens. Priority: sell offer, training offer, slide
            // 9 on first reaching a higher league division, then the match windows.
            Match nextMatch = Model.Championships.Championship.GetNextMatch(Model.Team);

            nextMatch.UpdateTeam(Model.Team);
            Model.User.TimeFrozen = true;

            if (Model.User.IsSellGameOffer)
            {
                PopUpController.Instance.CreatePopUpWithModel<SellGameOfferPopUpWindow>(
                    SellGameOfferPopUpModel.CreateSellGameOfferPopUpModel(Model.User, nextMatch));
            }
            else if (Model.User.IsTrainingOffer)
            {
                PopUpController.Instance.CreatePopUpWithModel<TrainingSessionOfferPopUpWindow>(
                    TrainingSessionPopUpModel.CreateTrainingSessionPopUpModel(Model.User, Model.Fans));
            }

            else if (Model.Championships.Championship is League league &&
                     league.Division > Model.User.Slide9MaxDivisionType)
            {
                MonoSingleton<SoundManager>.Instance.FadeMusic(MusicTheme.Slide, 0.5f, 0.3f);
                Model.User.Slide9MaxDivisionType = league.Division;
                // Slide9MaxDivisionType is updated before the slide opens, so the StartNextMatch
                // call when it closes skips this branch and goes on to the match windows.
                PopUpController.Instance.CreatePopUpWithModel<SlidesWindowController>(SlidesWindowModel.CreateSlidesWindowModel(NonFunctioningSlide.Slide9, UpdatedAppModel.Instance.User, UpdatedAppModel.Instance.Team, null, league.Division,
                    FiveSlideActivation.Activation1)).Closed += window =>
                         {
                             StartNextMatch();
                         };
            }
            else
            {
                PopUpController.Instance.CloseAllWindows();
                if (Model.Team.InsufficientPlayers)
                {
                    // With too few players the match is played at once with a −1 pregame bonus,
                    // and the disqualification pop-up follows.
                    PlayNextMatch(nextMatch, -1f);
                    PopUpController.Instance.CreatePopUp<GameDisqualificationPopUpWindowController>(this);
                }
                else if (nextMatch.AwayTeam.Id == Model.Team.Id && !Model.User.IsTraveled)
                {
                    // Range with int bounds excludes the upper bound, so 0 and 1 give air and bus
                    // travel with equal chance; the travel round is passed and then incremented.
                    var type = UnityEngine.Random.Range(0, 2) == 0 ? TypeTravel.Air : TypeTravel.Bus;
                    PopUpController.Instance.CreatePopUp<TravelScreenPopUpWindow>(type, UpdatedAppModel.Instance.User.travelOfferRound);
                    UpdatedAppModel.Instance.User.travelOfferRound += 1;
                }
                else if (nextMatch.HomeTeam.Id == Model.Team.Id && !Model.User.IsTraveled)
                {
                    PopUpController.Instance.CreatePopUp<HomeScreenPopUpWindowController>();
                }
                else
                {
                    // The preparation window opens only once IsTraveled is set, which
                    // UpdateAfterMatch clears again.
                    PopUpController.Instance.CreatePopUpWithModel<GamePreparationWindowController>(GamePreparationWindowModel.CreateGamePreparationWindowModel(
                                nextMatch, Model.User, Model.Team, Model.Settings), this);
                }
            }
        }

        private void ExecuteAfterDelay(float delay, Action action)
        {
            // The action runs through SafeInvoke when the delayed TimeCommand's token responds,
            // scheduled on this component's game object.
            gameObject.ExecuteOn<TimeCommand>(delay)
                .AsyncToken.AddResponder(new Responder<StateCommand>(c => { action.SafeInvoke(); }));
        }
    }
}
