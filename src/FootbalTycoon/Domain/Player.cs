/*
 * Models one footballer whose fitness, morale, coach bonus and age change as game time advances.
 * The static factories build players from random draws and config ranges, or by copying a
 * purchased player. Each factory except the first also seeds the fitness history and the update
 * schedules. UpdateTime is the periodic driver: it moves age, then the coach modifier, then
 * fitness forward, catching up every missed interval. Match hooks adjust morale, and price and
 * wage are both derived from current fitness.
 */
using System;
using System.Collections.Generic;
using FootbalTycoon.Enums;
using FootbalTycoon.Services;
using LinqTools;
using SyroLio.Core;
using UnityEngine;

namespace FootbalTycoon.Domain
{
    public sealed class Player : Observable
    {
        public string FirstName;
        public string LastName;
        public PlayerRole Role;
        public PlayerRole SecondaryRole;
        public Team Team;
        /// <summary>
        /// Fitness history with one entry per recorded update, oldest first, trimmed to
        /// AppConfig.Players.MaxFitnessUpdatesSaved by dropping the head.
        /// </summary>
        public List<KeyValuePair<DateTime, float>> FitnessByMonths = new List<KeyValuePair<DateTime, float>>();
        public PlayerAvatar Avatar;
        public DateTime BirthDate;
        /// <summary>
        /// Next scheduled coach-modifier step; UpdateCoachModifier advances it from its own
        /// previous value, not from the current date, so intervals never drift.
        /// </summary>
        public DateTime NextCoachModifierUpdate;
        public DateTime NextFitnessUpdate;
        /// <summary>
        /// Calendar year the player was created or bought; UpdateAge counts whole year changes from
        /// it, not anniversaries.
        /// </summary>
        public int BirthdayYear;
        /// <summary>
        /// Age at BirthdayYear; CurrentAge is always recomputed from this rather than incremented.
        /// </summary>
        public int InitialAge;
        public int CurrentAge;
        public int RetireAge;
        public int Rating;
        public bool IsRetired;
        public float MoraleModifier;
        public float CoachModifier;
        public float CurrentFitness;
        public float WageCoef;
        public int Height;
        public int Weight;
        public bool IsRightFoot;
        public bool IsTrainingDone;
        public PersonalityType PersonalityType;
        public CountryType CountryType;
        public PlayerStatus Status;
        public TeamPosition TeamPosition;
        public PlayerAbility Ability;
        /// <summary>
        /// Morale saved by ApplyMatchResult before it changes MoraleModifier, so UpdateMatchResult
        /// can redo that change from the same starting point.
        /// </summary>
        private float _lastMoraleModifier;

        public string FullName => string.Format("{0} {1}", FirstName, LastName);
        /// <summary>
        /// Indexes FirstName[0], so FirstName must be non-empty.
        /// </summary>
        public string ShortenedFullName => string.Format("{0}. {1}", FirstName[0], LastName);

        /// <summary>
        /// Injured players report fitness scaled by AppConfig.Players.InjuryFitnessModifier;
        /// CurrentFitness itself is left unchanged.
        /// </summary>
        public float CurrentTotalFitness =>
            Status.StatusType == PlayerStatusType.Injury
                ? CurrentFitness * AppConfig.Players.InjuryFitnessModifier
                : CurrentFitness;

        /// <summary>
        /// Leaves Team, BirthDate, BirthdayYear, morale, coach modifier and both update schedules
        /// at their defaults. It seeds the history by adding directly instead of calling
        /// SetNextFitnessUpdateTime.
        /// </summary>
        public static Player CreatePlayer(PlayerRole role, PlayerRole secondaryRole, int rating, int fitness,
            DateTime currentDate)
        {
            var player = new Player();

            player.Avatar = PlayerAvatar.CreatePlayerAvatar();
            var name = PlayerService.GetRandomName();
            player.FirstName = name[0];
            player.LastName = name[1];
            player.Role = role;
            player.SecondaryRole = secondaryRole;
            player.InitialAge = MathUtil.random(AppConfig.Players.MinimalStartingAge, AppConfig.Players.MaximalStartingAge);
            player.RetireAge = MathUtil.random(AppConfig.Players.MinimalRetireAge, AppConfig.Players.MaximalRetireAge);
            player.Rating = rating;
            player.CurrentAge = player.InitialAge;
            player.CurrentFitness = fitness;
            player.FitnessByMonths.Add(new KeyValuePair<DateTime, float>(currentDate, player.CurrentFitness));
            // The draw starts at 1, so the first enum value is never chosen here or for
            // PersonalityType.
            player.CountryType = (CountryType) MathUtil.random(1, EnumUtils.GetValues<CountryType>().Count - 1);
            player.PersonalityType = (PersonalityType) MathUtil.random(1, EnumUtils.GetValues<PersonalityType>().Count - 1);
            player.Status = new PlayerStatus();
            // The special ability is rolled only when a uniform draw is at or below
            // SpecialAbilityCoef. The value then comes from 1 to Count - 2, otherwise it is None.
            player.Ability = MathUtil.random(0f, 1f) > AppConfig.Players.SpecialAbilityCoef
                ? PlayerAbility.None
                : (PlayerAbility) MathUtil.random(1, EnumUtils.GetValues<PlayerAbility>().Count - 2);
            player.WageCoef = MathUtil.random(AppConfig.Players.MinWagePercent, AppConfig.Players.MaxWagePercent);
            player.Height = MathUtil.random(AppConfig.Players.MinHeight, AppConfig.Players.MaxHeight);
            player.Weight = MathUtil.random(AppConfig.Players.MinWeight, AppConfig.Players.MaxWeight);
            player.IsRightFoot = MathUtil.random(0f, 1f) > 0.5f;

            return player;
        }

        /// <summary>
        /// Starting fitness comes from the rating's [min, max] pair in StarsToFitnessMap, so rating
        /// must be a valid index into that map.
        /// </summary>
        public static Player CreatePlayer(PlayerRole role, PlayerRole secondaryRole, int rating, Team team,
            DateTime currentDate, TeamPosition position)
        {
            var player = new Player();

            player.Avatar = PlayerAvatar.CreatePlayerAvatar();
            var name = PlayerService.GetRandomName();
            player.FirstName = name[0];
            player.LastName = name[1];
            player.Role = role;
            player.SecondaryRole = secondaryRole;
            player.Team = team;
            player.InitialAge = MathUtil.random(AppConfig.Players.MinimalStartingAge, AppConfig.Players.MaximalStartingAge);
            player.RetireAge = MathUtil.random(AppConfig.Players.MinimalRetireAge, AppConfig.Players.MaximalRetireAge);
            player.CurrentAge = player.InitialAge;
            player.Rating = rating;
            player.BirthDate = currentDate;
            player.BirthdayYear = currentDate.Year;
            player.MoraleModifier = AppConfig.Players.MinimalMorale;
            player.CurrentFitness =
                MathUtil.random(AppConfig.Players.StarsToFitnessMap[rating][0],
                    AppConfig.Players.StarsToFitnessMap[rating][1]);
            // Both calls below need currentDate. The first one also records the first
            // FitnessByMonths entry, which SetNextFitnessUpdateTime(float) later reads with
            // Last().
            player.SetNextFitnessUpdateTime(currentDate, player.CurrentFitness);
            player.NewCoachHired(currentDate);
            player.CountryType = (CountryType) MathUtil.random(1, EnumUtils.GetValues<CountryType>().Count - 1);
            player.PersonalityType = (PersonalityType) MathUtil.random(1, EnumUtils.GetValues<PersonalityType>().Count - 1);
            player.Status = new PlayerStatus();
            player.TeamPosition = position;
            // Unlike the other factories, the ability draw here is unconditional and starts at 0
            // instead of 1.
            player.Ability = (PlayerAbility) MathUtil.random(0, EnumUtils.GetValues<PlayerAbility>().Count - 2);
            player.WageCoef = MathUtil.random(AppConfig.Players.MinWagePercent, AppConfig.Players.MaxWagePercent);
            player.Height = MathUtil.random(AppConfig.Players.MinHeight, AppConfig.Players.MaxHeight);
            player.Weight = MathUtil.random(AppConfig.Players.MinWeight, AppConfig.Players.MaxWeight);
            player.IsRightFoot = MathUtil.random(0f, 1f) > 0.5f;

            return player;
        }

        /// <summary>
        /// Rating is fixed at 0 and fitness is supplied. CountryType, PersonalityType, Ability and
        /// TeamPosition stay at their defaults.
        /// </summary>
        public static Player CreatePlayer(PlayerRole role, PlayerRole secondaryRole, int fitness, Team team,
            DateTime currentDate)
        {
            var player = new Player();

            player.Avatar = PlayerAvatar.CreatePlayerAvatar();
            var name = PlayerService.GetRandomName();
            player.FirstName = name[0];
            player.LastName = name[1];
            player.Role = role;
            player.SecondaryRole = secondaryRole;
            player.Team = team;
            player.InitialAge = MathUtil.random(AppConfig.Players.MinimalStartingAge, AppConfig.Players.MaximalStartingAge);
            player.RetireAge = MathUtil.random(AppConfig.Players.MinimalRetireAge, AppConfig.Players.MaximalRetireAge);
            player.Rating = 0;
            player.BirthDate = currentDate;
            player.BirthdayYear = currentDate.Year;
            player.MoraleModifier = AppConfig.Players.MinimalMorale;
            player.CurrentFitness = fitness;
            player.SetNextFitnessUpdateTime(currentDate, player.CurrentFitness);
            // Same effect as NewCoachHired, written inline.
            player.CoachModifier = AppConfig.Players.MinimalCoachModifier;
            player.SetNextCoachModifierUpdateTime(currentDate);
            player.Status = new PlayerStatus();
            player.WageCoef = MathUtil.random(AppConfig.Players.MinWagePercent, AppConfig.Players.MaxWagePercent);
            player.Height = MathUtil.random(AppConfig.Players.MinHeight, AppConfig.Players.MaxHeight);
            player.Weight = MathUtil.random(AppConfig.Players.MinWeight, AppConfig.Players.MaxWeight);
            player.IsRightFoot = MathUtil.random(0f, 1f) > 0.5f;

            return player;
        }

        /// <summary>
        /// Builds a fresh instance for the buying team. It copies identity and physical traits, but
        /// morale, coach modifier, status, avatar and fitness history all start over.
        /// </summary>
        public static Player CreatePlayer(Player purchasedPlayer, Team team, DateTime currentDate)
        {
            var player = new Player();

            player.Avatar = PlayerAvatar.CreatePlayerAvatar();
            player.FirstName = purchasedPlayer.FirstName;
            player.LastName = purchasedPlayer.LastName;
            player.Role = purchasedPlayer.Role;
            player.SecondaryRole = purchasedPlayer.SecondaryRole;
            player.Team = team;
            player.BirthDate = currentDate;
            player.BirthdayYear = currentDate.Year;
            // InitialAge takes the seller's current age while BirthdayYear becomes this year, so
            // ageing continues from the purchase date.
            player.InitialAge = purchasedPlayer.CurrentAge;
            player.CurrentAge = purchasedPlayer.CurrentAge;
            player.RetireAge = purchasedPlayer.RetireAge;
            player.Rating = purchasedPlayer.Rating;
            player.PersonalityType = purchasedPlayer.PersonalityType;
            player.CountryType = purchasedPlayer.CountryType;
            player.MoraleModifier = AppConfig.Players.MinimalMorale;
            player.CurrentFitness = purchasedPlayer.CurrentFitness;
            player.SetNextFitnessUpdateTime(currentDate, player.CurrentFitness);
            player.NewCoachHired(currentDate);
            player.Status = new PlayerStatus();
            player.WageCoef = purchasedPlayer.WageCoef;
            player.Height = purchasedPlayer.Height;
            player.Weight = purchasedPlayer.Weight;
            player.IsRightFoot = purchasedPlayer.IsRightFoot;
            player.Ability = purchasedPlayer.Ability;

            return player;
        }

        /// <summary>
        /// Same random draws as the first factory, but also sets team, morale, both schedules and
        /// the first history entry from currentDate.
        /// </summary>
        public static Player CreateYouthSubstitutePlayer(PlayerRole role, PlayerRole secondaryRole, int rating, int fitness,
            Team team, DateTime currentDate)
        {
            var player = new Player();

            player.Avatar = PlayerAvatar.CreatePlayerAvatar();
            var name = PlayerService.GetRandomName();
            player.FirstName = name[0];
            player.LastName = name[1];
            player.Role = role;
            player.SecondaryRole = secondaryRole;
            player.Team = team;
            player.InitialAge = MathUtil.random(AppConfig.Players.MinimalStartingAge, AppConfig.Players.MaximalStartingAge);
            player.RetireAge = MathUtil.random(AppConfig.Players.MinimalRetireAge, AppConfig.Players.MaximalRetireAge);
            player.CurrentAge = player.InitialAge;
            player.Rating = rating;
            player.CurrentFitness = fitness;
            player.BirthDate = currentDate;
            player.BirthdayYear = currentDate.Year;
            player.MoraleModifier = AppConfig.Players.MinimalMorale;
            player.SetNextFitnessUpdateTime(currentDate, player.CurrentFitness);
            player.NewCoachHired(currentDate);
            player.CountryType = (CountryType) MathUtil.random(1, EnumUtils.GetValues<CountryType>().Count - 1);
            player.PersonalityType = (PersonalityType) MathUtil.random(1, EnumUtils.GetValues<PersonalityType>().Count - 1);
            player.Status = new PlayerStatus();
            player.Ability = MathUtil.random(0f, 1f) > AppConfig.Players.SpecialAbilityCoef
                ? PlayerAbility.None
                : (PlayerAbility) MathUtil.random(1, EnumUtils.GetValues<PlayerAbility>().Count - 2);
            player.WageCoef = MathUtil.random(AppConfig.Players.MinWagePercent, AppConfig.Players.MaxWagePercent);
            player.Height = MathUtil.random(AppConfig.Players.MinHeight, AppConfig.Players.MaxHeight);
            player.Weight = MathUtil.random(AppConfig.Players.MinWeight, AppConfig.Players.MaxWeight);
            player.IsRightFoot = MathUtil.random(0f, 1f) > 0.5f;
            return player;
        }

        /// <summary>
        /// Resets the coach bonus to its minimum and restarts its schedule from currentDate, so
        /// growth begins again under the new coach.
        /// </summary>
        public void NewCoachHired(DateTime currentDate)
        {
            CoachModifier = AppConfig.Players.MinimalCoachModifier;
            SetNextCoachModifierUpdateTime(currentDate);
        }

        /// <summary>
        /// Must run before UpdateMatchResult, which starts from the morale saved here. For a player
        /// never given a result, that saved morale is still 0.
        /// </summary>
        public void ApplyMatchResult(MatchResult matchResult)
        {
            _lastMoraleModifier = MoraleModifier;
            // A win adds MoraleGrowthRate and anything else subtracts it, clamped to the morale
            // range. For example, 0.5 with rate 0.1 becomes 0.6 after a win.
            var matchMoraleModifier = matchResult.IsWinner(Team) ? 1f : -1f;
            var moraleDelta = AppConfig.Players.MoraleGrowthRate * matchMoraleModifier;
            MoraleModifier = Mathf.Clamp(MoraleModifier + moraleDelta, AppConfig.Players.MinimalMorale,
                AppConfig.Players.MaximalMorale);
        }

        /// <summary>
        /// Clears any non-Ready status once its round is behind the global championship's current
        /// round. Status must not be null.
        /// </summary>
        public void UpdateStatusAfterMatch()
        {
            if (Status.StatusType != PlayerStatusType.Ready &&
                Status.RoundIndex < UpdatedAppModel.Instance.Championships.Championship.CurrentRound)
            {
                Status = new PlayerStatus();
            }
        }

        /// <summary>
        /// Recomputes morale from the value saved before the last ApplyMatchResult, so a revised
        /// result replaces the earlier effect instead of stacking. For example, saved 0.5 with rate
        /// 0.1 and a loss gives 0.4, not 0.6 - 0.1.
        /// </summary>
        public void UpdateMatchResult(MatchResult matchResult)
        {
            var matchMoraleModifier = matchResult.IsWinner(Team) ? 1f : -1f;
            var moraleDelta = AppConfig.Players.MoraleGrowthRate * matchMoraleModifier;
            MoraleModifier = Mathf.Clamp(_lastMoraleModifier + moraleDelta, AppConfig.Players.MinimalMorale, 
                AppConfig.Players.MaximalMorale);
        }

        /// <summary>
        /// Order matters because the fitness bonus reads CurrentAge and CoachModifier, so both must
        /// be updated before fitness.
        /// </summary>
        public void UpdateTime(DateTime currentDate)
        {
            UpdateAge(currentDate);
            UpdateCoachModifier(currentDate);
            UpdateFitness(currentDate);
        }

        /// <summary>
        /// Truncates fitness before squaring. For example, 80.7 becomes 80, giving 6400, which is
        /// then divided by PlayerPriceModifier.
        /// </summary>
        public long GetPrice()
        {
            return (long)CurrentFitness * (long)CurrentFitness / AppConfig.Players.PlayerPriceModifier;
        }
        
        /// <summary>
        /// Same formula as GetPrice(), applied to a supplied fitness value instead of the current
        /// one.
        /// </summary>
        public long GetPrice(float fitness)
        {
            return (long)fitness * (long)fitness / AppConfig.Players.PlayerPriceModifier;
        }

        /// <summary>
        /// The fitness-based price scaled by the player's wage percentage and truncated. For
        /// example, a price of 1000 with WageCoef 0.15 gives 150.
        /// </summary>
        public long GetSeasonWage()
        {
            return (long)(GetPrice() * WageCoef);
        }
        
        /// <summary>
        /// Once retirement age is reached IsRetired is set; nothing here ever clears it.
        /// </summary>
        private void UpdateAge(DateTime currentDate)
        {
            CurrentAge = InitialAge + (currentDate.Year - BirthdayYear);
            if (CurrentAge >= RetireAge)
            {
                IsRetired = true;
            }
        }

        private void UpdateCoachModifier(DateTime currentDate)
        {
            // Loops so that several missed intervals are all applied, each adding
            // CoachModifierGrowthRate capped at MaximalCoachModifier. The interval must be
            // positive or the loop cannot end.
            while (currentDate > NextCoachModifierUpdate)
            {
                CoachModifier = Math.Min(CoachModifier + AppConfig.Players.CoachModifierGrowthRate, AppConfig.Players.MaximalCoachModifier);
                SetNextCoachModifierUpdateTime();
            }
        }
        
        private void UpdateFitness(DateTime currentDate)
        {
            // Each missed interval applies a separate random growth step to the previous result
            // and logs it, so a long jump in time compounds several steps.
            while (currentDate > NextFitnessUpdate)
            {
                CurrentFitness = GetCurrentFitness();
                SetNextFitnessUpdateTime(CurrentFitness);
            }
        }

        /// <summary>
        /// Morale plus coach bonus; GetFitnessBonus squares this sum, so only its size matters
        /// there, not its sign.
        /// </summary>
        private float GetFitnessModifier()
        {
            return MoraleModifier + CoachModifier;
        }

        private float GetFitnessBonus()
        {
            var intervalRandom = MathUtil.random(0f, 1f);
            // The chance of a positive sign rises with age: at 25 the threshold is 0.5, at 30 it
            // is 0.6. From 50 on the threshold reaches 1.0.
            var sign = intervalRandom > CurrentAge * 2f / 100f ? -1 : 1;
            var modifier = GetFitnessModifier();
            return modifier * modifier * sign;
        }

        private float GetAgeModifier()
        {
            // The absolute IEEE remainder stays between 0 and half the coefficient. For example,
            // age 25 with a coefficient of 4 gives 25 - 4 * round(6.25) = 1.
            return CurrentAge >= AppConfig.Players.AgeModifierCutoff 
                ? (float)Math.Abs(Math.IEEERemainder(CurrentAge, AppConfig.Players.AgeModifierAboveCutoffCoeff))
                : (float)Math.Abs(Math.IEEERemainder(CurrentAge, AppConfig.Players.AgeModifierBelowCutoffCoef));
        }

        /// <summary>
        /// Worked example: fitness 60 and modifier 2 with a positive sign give bonus 4. An age
        /// modifier of 1 becomes 2, so the result is 60 * (1 + 0.4 * 0.02) = 60.48.
        /// </summary>
        private float GetCurrentFitness()
        {
            var intervalFitness = CurrentFitness;
            var fitnessBonus = GetFitnessBonus();
            var ageModifier = GetAgeModifier() + 1;
            return intervalFitness * (1 + (fitnessBonus / 10) * (ageModifier / 100));
        }

        /// <summary>
        /// Starts the coach schedule from the given date, as used by the factories and by
        /// NewCoachHired.
        /// </summary>
        private void SetNextCoachModifierUpdateTime(DateTime currentDate)
        {
            NextCoachModifierUpdate = currentDate + AppConfig.Players.TimeForCoachModifierUpdate;
        }
        
        /// <summary>
        /// Steps from the last scheduled time rather than from now, so catching up in
        /// UpdateCoachModifier keeps the original cadence.
        /// </summary>
        private void SetNextCoachModifierUpdateTime()
        {
            NextCoachModifierUpdate = NextCoachModifierUpdate + AppConfig.Players.TimeForCoachModifierUpdate;
        }

        /// <summary>
        /// Always records an entry stamped with currentDate and schedules the next update from that
        /// date. It is used only when a player is created.
        /// </summary>
        private void SetNextFitnessUpdateTime(DateTime currentDate, float currentFitness)
        {
            FitnessByMonths.Add(new KeyValuePair<DateTime, float>(currentDate, currentFitness));
            if (FitnessByMonths.Count > AppConfig.Players.MaxFitnessUpdatesSaved)
            {
                FitnessByMonths.RemoveAt(0);
            }
            NextFitnessUpdate = currentDate + AppConfig.Players.TimeForFitnessUpdate;
        }
        
        /// <summary>
        /// Records at most one entry per month by comparing only the month of the scheduled time
        /// with the newest entry. FitnessByMonths must be non-empty for Last().
        /// </summary>
        private void SetNextFitnessUpdateTime(float currentFitness)
        {
            if (NextFitnessUpdate.Month != FitnessByMonths.Last().Key.Month)
            {
                FitnessByMonths.Add(new KeyValuePair<DateTime, float>(NextFitnessUpdate, currentFitness));
            }
            if (FitnessByMonths.Count > AppConfig.Players.MaxFitnessUpdatesSaved)
            {
                FitnessByMonths.RemoveAt(0);
            }
            // Advances from the previous schedule, not the current date, so UpdateFitness
            // processes every missed interval in sequence.
            NextFitnessUpdate = NextFitnessUpdate + AppConfig.Players.TimeForFitnessUpdate;
        }
    }
}
