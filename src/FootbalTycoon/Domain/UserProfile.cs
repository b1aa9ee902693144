/*
 * Holds one manager profile: money, game clock timestamps, per-season random event rounds, slide
 * flags and pending popups, saved to Documents storage. CreateUserProfile sets the start values,
 * then derives the match time, news popup time and season rounds from CurrentGameTime and the
 * Championship, so the clock is set first. Money changes go through AddMoney and ConsumeMoney,
 * which both run UpdateBankruptcy to raise or clear the warning flags. SetPendingBankruptcyTime
 * and SetBankruptcy then turn a shown warning into pending bankruptcy once the game clock reaches
 * BankruptcyResetTime.
 */
using System;
using System.Collections.Generic;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Game.Components.Windows.TransferRequestWindow;
using FootbalTycoon.UI.Game.Components.Windows.UnexpectedExpensesWindow;
using LinqTools;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using UnityEngine;

namespace FootbalTycoon.Domain
{
    [Serializable]
    public sealed class UserProfile : UnityConfig<UserProfile, JSonSerializationPolicy>
    {
        public string Name;
        public string StadiumName;
        public string FacebookId;
        public bool IsFacebookLoged;
        public long ServerTimeStamp;
        public long Money;
        public DateTime NextMatchTime;
        public DateTime CurrentGameTime;
        public DateTime PlayerQuantityCheckTime;
        public DateTime LastStadiumFacilityUpgradeTime;
        public DateTime LastStadiumFacilityNewsTime;
        public DateTime LastUpdate;
        public DateTime LastFundraiserTime;
        public DateTime NextNewsPopUpTime;
        public DateTime BankruptcyResetTime;
        public int PopularityLevel;
        public int PopularityPoints;
        public List<LuxuryItem> LuxuryItems;
        public long UnexpectedExpensesSeason;
        /// <summary>
        /// Holds only seven slides, not every NonFunctioningSlide value. NewSeasonReset sets each
        /// of them back to false except Slide10, which stays shown across seasons.
        /// </summary>
        public Dictionary<NonFunctioningSlide, bool> SlideShown = new Dictionary<NonFunctioningSlide, bool>
        {
            {NonFunctioningSlide.Slide1,false},
            {NonFunctioningSlide.Slide2,false},
            {NonFunctioningSlide.Slide4,false},
            {NonFunctioningSlide.Slide6,false},
            {NonFunctioningSlide.Slide7,false},
            {NonFunctioningSlide.Slide8,false},
            {NonFunctioningSlide.Slide10,false},
        };

        public int RoundsBeforePractice;
        public PracticeType NextPracticeType;
        public bool IsInsiderOffer;
        public bool IsCheeringFans;
        public bool IsBribeOffer;
        public bool IsUnexpectedAccident;
        public bool IsSellGameOffer;
        public bool IsTrainingOffer;
        public bool isPressConferenceOffer;
        public bool isCleaningStadium;
        public bool isInternetUpdated;
        public bool isHorseRacingOffer;
        public bool isProfitLossWarning;
        public int InsiderOfferRound;
        public int CheeringFansRound;
        public int UnexpectedAccidentRound;
        public int SellOfferRound;
        public int OpenTrainingRound;
        public int BribeOfferRound;
        public int StadiumCleaningOfferRound;
        public int HorseRacingOfferRound;
        public int HorseRacingOfferRoundStart;
        public List<int> UnexpectedExpensesRounds;
        public bool IsSlide5_1SeasonShown;
        public bool IsSlide5_2SeasonShown;
        public bool IsSlide5_3SeasonShown;
        public bool IsSlide1;
        public bool IsSlide2;
        public bool IsSlide3;
        public bool IsSlide4;
        public bool IsSlide5_1;
        public bool IsSlide5_2;
        public bool IsSlide5_3;
        public bool IsSlide6;
        public bool IsSlide7;
        public bool IsSlide8;
        public DivisionType Slide9MaxDivisionType;

        /// <summary>
        /// Starts at 1 and stays in 1..3 through the setter.
        /// </summary>
        private int _travelOfferRound = 1;
        /// <summary>
        /// Wraps instead of saturating at the top: 4 becomes 1, 0 clamps up to 1, 2 stays 2, so
        /// incrementing cycles 1, 2, 3, 1.
        /// </summary>
        public int travelOfferRound 
        {
            get { return _travelOfferRound; }
            set
            {
                if (value > 3)
                {
                    value = 1;   
                }
                _travelOfferRound = Mathf.Clamp(value,1,3);
            }
        }

        public Player SlidePlayer;
        /// <summary>
        /// These three fields hold runtime-only state that serializers honoring [NonSerialized]
        /// leave out of the saved profile.
        /// </summary>
        [NonSerialized]
        public Texture2D profileTexture;
        [NonSerialized]
        public UnexpectedExpensesWindowModel PendingUnexpectedExpenses;
        [NonSerialized]
        public List<TransferRequestWindowModel> PendingTransferOffer=new List<TransferRequestWindowModel>();
        public bool PendingMatch;
        public bool TimeFrozen;
        public bool IsPendingBakruptcy;
        public bool IsPendingBakruptcyWarning;
        public bool IsPendingBakruptcyWarningShow;
        public bool IsPendingFormationNotification;
        public bool IsTraveled;
        public string NextMatchOpponentName;
        public int? TeamLadderSpot;

        /// <summary>
        /// Negative once CurrentGameTime passes NextMatchTime: next match 15:00 with the clock at
        /// 12:00 gives 3 hours, with the clock at 16:00 gives minus 1 hour.
        /// </summary>
        public TimeSpan TimeTillNextMatch {
            get { return NextMatchTime.Subtract(CurrentGameTime); }
        }

        public bool TimeCanBeUpdated {
            get { return !PendingMatch && !TimeFrozen; }
        }

        /// <summary>
        /// Creates one LuxuryItem per LuxuryItemType value, so the list matches the enum at
        /// creation time.
        /// </summary>
        public UserProfile()
        {
            PopularityLevel = 1;
            LuxuryItems =
                EnumUtils.GetValues<LuxuryItemType>().Select(lit => new LuxuryItem(lit)).ToList();
        }

        public static UserProfile CreateUserProfile(string name, string stadiumName, DateTime currentDate, Championship championship)
        {
            var model = new UserProfile();
            model.Name = name;
            model.StadiumName = stadiumName;
            model.Money = AppConfig.General.StartingBalance;
            model.CurrentGameTime = currentDate;
            model.PlayerQuantityCheckTime = currentDate.AddYears(1);
            model.LastStadiumFacilityUpgradeTime = currentDate;
            model.LastStadiumFacilityNewsTime = currentDate;
            model.LastFundraiserTime = currentDate;
            model.UnexpectedExpensesSeason = 0;
            model.SellOfferRound = 0;
            model.InsiderOfferRound = 0;
            // Example: TrainingOfferGames 10 and ActivateTrainingOfferGames 3 give
            // OpenTrainingRound 10 - 3 + 1 = 8.
            model.OpenTrainingRound = AppConfig.Offers.TrainingOfferGames - AppConfig.Offers.ActivateTrainingOfferGames + 1;
            model.PendingTransferOffer=new List<TransferRequestWindowModel>();
            
            model.RoundsBeforePractice = AppConfig.Practice.TrainingStartTime;
            model.NextPracticeType = PracticeType.Dribbling;

            // These three calls read CurrentGameTime, so they run after it is assigned above.
            model.SetTimeTillNextMatch(championship);
            model.ResetNextNewsPopUpTime();
            model.NewSeasonReset(championship);

            return model;
        }

        public void NewSeasonReset(Championship championship)
        {
            UnexpectedExpensesSeason = 0;
            UnexpectedExpensesRounds = new List<int>();
            BribeOfferRound = 0;
            // The int overload of UnityEngine.Random.Range excludes its upper bound, so this gives
            // a round index from 0 to Rounds.Count - 1.
            CheeringFansRound = UnityEngine.Random.Range(0, championship.Rounds.Count);

            var countOfExpenses = MathUtil.random(AppConfig.UnexpectedExpenses.MinExpensePerSeason,
                AppConfig.UnexpectedExpenses.MaxExpensePerSeason);
            // Each expense picks its round on its own, so two expenses can land on the same round.
            for (var i = 0; i < countOfExpenses; i++)
            {
                UnexpectedExpensesRounds.Add(MathUtil.random(1, championship.Rounds.Count));
            }

            // Copying to a list first lets the loop assign into SlideShown while enumerating the
            // copy, not the dictionary it changes.
            var slides = SlideShown.ToList();
            foreach (var slide in slides)
            {
                if (slide.Key == NonFunctioningSlide.Slide10)
                {
                    continue;
                }
                SlideShown[slide.Key] = false;
            }

            IsSlide5_1SeasonShown = false;
            IsSlide5_2SeasonShown = false;
            IsSlide5_3SeasonShown = false;
        }

        public void Save()
        {
            Save(StorageType.Documents);
        }

        public void QuantityCheckFinished()
        {
            // The next check is one year after the current game time, not after the previous check
            // time.
            PlayerQuantityCheckTime = CurrentGameTime.AddYears(1);
        }

        public void UnexpectedExpenseProcessed()
        {
            PendingUnexpectedExpenses = null;
        }
        
        public void AddTransferOffer(TransferRequestWindowModel model)
        {
            PendingTransferOffer.Add(model);
        }
        public void TransferOfferProcessed(TransferRequestWindowModel model)
        {
            PendingTransferOffer.Remove(model);
        }
        
        /// <summary>
        /// A roll above TransferOfferDoubleChance gives one kind of offer: a transfer offer when
        /// MathUtil.random(0, 1) returns 0, otherwise scout offers. A roll at or below it gives a
        /// transfer offer plus scout offers. The scout count is 1 when its roll beats
        /// TransferOfferTwoPlayersChance, else 2. Example: DoubleChance 0.2 and roll 0.1 give one
        /// transfer offer and one or two scout offers.
        /// </summary>
        public void GenerateTransferOffers(UserProfile modelUser, Team modelTeam)
        {
            float doubleOfferRoll = MathUtil.random(0f,1f);
            if (doubleOfferRoll> AppConfig.Team.TransferOfferDoubleChance)
            {
                if (MathUtil.random(0,1)==0)
                {
                    AddTransferOffer(CreateTransferOffer(modelUser,modelTeam) );
                }
                else
                {
                    int playersCount = (MathUtil.random(0f, 1f) > AppConfig.Team.TransferOfferTwoPlayersChance) ? 1 : 2;
                    for (int i = 0; i < playersCount; i++)
                    {
                        AddTransferOffer(CreateScoutOffer(modelUser,modelTeam) );
                    }
                }
            }
            else
            {
                AddTransferOffer(CreateTransferOffer(modelUser,modelTeam) );
                int playersCount = (MathUtil.random(0f, 1f) > AppConfig.Team.TransferOfferTwoPlayersChance) ? 1 : 2;
                for (int i = 0; i < playersCount; i++)
                {
                    AddTransferOffer(CreateScoutOffer(modelUser,modelTeam) );
                }
            }
            
        }
        /// <summary>
        /// The only difference from CreateScoutOffer is the true flag passed to the factory.
        /// </summary>
        TransferRequestWindowModel CreateTransferOffer(UserProfile modelUser, Team modelTeam)
        {
            return TransferRequestWindowModel.CreateTransferRequestWindowModel(modelUser,modelTeam, true);
        }
        TransferRequestWindowModel CreateScoutOffer(UserProfile modelUser, Team modelTeam)
        {
            return TransferRequestWindowModel.CreateTransferRequestWindowModel(modelUser,modelTeam, false);
        }

        /// <summary>
        /// The cast truncates toward zero, so consuming 10.9 deducts 10.
        /// </summary>
        public void ConsumeMoney(float amount)
        {
            Money -= (long)amount;
            UpdateBankruptcy(Money);
        }

        public void SetTimeTillNextMatch(Championship championship)
        {
            // A match is pending once the clock reaches the next round time. NextMatchTime then
            // keeps its old value, so TimeTillNextMatch can go negative.
            PendingMatch = CurrentGameTime >= championship.NextRoundTime;
            if (!PendingMatch)
                NextMatchTime = championship.NextRoundTime;
        }

        public void SetBankruptcy()
        {
            // Pending bankruptcy needs the warning to have been shown and the clock to reach
            // BankruptcyResetTime. Otherwise the flag is cleared.
            if (IsPendingBakruptcyWarningShow)
            {
                IsPendingBakruptcy = CurrentGameTime >= BankruptcyResetTime;
            }
            else
            {
                IsPendingBakruptcy = false;
            }
        }

        public void SetPendingBankruptcyTime()
        {
            BankruptcyResetTime = CurrentGameTime.AddDays(AppConfig.General.BankruptcyDelayDays);
        }

        public void ResetNextNewsPopUpTime()
        {
            NextNewsPopUpTime = CurrentGameTime.Add(AppConfig.News.UnreadNewsPopUpFrequency);
        }

        public void AddMoney(float amount)
        {
            Money += (long)amount;
            UpdateBankruptcy(Money);
        }

        /// <summary>
        /// At or below BankruptcyWarning only the warning flag is set, and the shown flag and reset
        /// time are kept. Above it, every bankruptcy flag is cleared and the reset time becomes
        /// DateTime.MaxValue, so the comparison in SetBankruptcy cannot pass until
        /// SetPendingBankruptcyTime runs again.
        /// </summary>
        void UpdateBankruptcy(long money)
        {
            if (money <= AppConfig.General.BankruptcyWarning)
            {
                IsPendingBakruptcyWarning = true;
            }
            else
            {
                IsPendingBakruptcyWarning = false;
                IsPendingBakruptcyWarningShow = false;
                IsPendingBakruptcy = false;
                BankruptcyResetTime = DateTime.MaxValue;
            }
        }
    }
}
