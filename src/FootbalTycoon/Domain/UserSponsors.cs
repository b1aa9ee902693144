/*
 * Holds the player's sponsor state: active and retired sponsors, the table of offered sponsors
 * with its next refresh time, pending payments and the fans the table was built from, saved to
 * Documents storage. CreateSponsors builds the first table from the still empty active list.
 * Queries and income totals read only ActiveSponsors.
 */
using System;
using System.Collections.Generic;
using FootbalTycoon.Enums;
using FootbalTycoon.Services;
using LinqTools;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Domain
{
    [Serializable]
    public sealed class UserSponsors : UnityConfig<UserSponsors, JSonSerializationPolicy>
    {
        public List <Sponsor> ActiveSponsors = new List<Sponsor>();
        public List<Sponsor> SponsorsTable = new List<Sponsor>();
        public DateTime NextSponsorsTableUpdate;
        public bool IsSponsorsSeen;
        public List <Sponsor> PendingPayments = new List<Sponsor>();
        public List<Sponsor> RetiredSponsors = new List<Sponsor>();
        public Fans Fans;

        /// <summary>
        /// Runtime-only flags per sponsor type, each starting false and left out by serializers
        /// that honor [NonSerialized].
        /// </summary>
        [NonSerialized]
        public Dictionary<SponsorType, bool> adOnSwitchServed = new Dictionary<SponsorType, bool>()
        {
            { SponsorType.Bus, false },
            { SponsorType.Stadium, false },
            { SponsorType.Jersey, false }
        };

        public static UserSponsors CreateSponsors(DateTime currentDate, Fans fans)
        {
            var sponsors = new UserSponsors();

            // ActiveSponsors is still the empty list from the field initializer here.
            sponsors.SponsorsTable = SponsorsService.GetSponsorsTable(sponsors.ActiveSponsors, fans);
            sponsors.SetNextSponsorTableUpdate(currentDate);
            sponsors.Fans = fans;

            return sponsors;
        }

        public bool ContainsSponsorOfType(SponsorType type)
        {
            return ActiveSponsors.Any(s => s.Type == type);
        }

        public Sponsor GetSponsorOfType(SponsorType type)
        {
            return ActiveSponsors.FirstOrDefault(s => s.Type == type);
        }
        
        /// <summary>
        /// Steps from the previous scheduled time, keeping a fixed cadence, so after a long gap the
        /// result can still be in the past. The overload below instead counts from a given date.
        /// </summary>
        public void SetNextSponsorTableUpdate()
        {
            NextSponsorsTableUpdate = NextSponsorsTableUpdate.Add(AppConfig.Sponsors.SponsorsTableUpdateFrequency);
        }

        public void SetNextSponsorTableUpdate(DateTime currentDate)
        {
            NextSponsorsTableUpdate = currentDate.Add(AppConfig.Sponsors.SponsorsTableUpdateFrequency);
        }

        /// <summary>
        /// Returns 0 when there are no active sponsors.
        /// </summary>
        public float GetIncomePerSeason()
        {
            return ActiveSponsors.Sum(s => s.IncomePerSeason);
        }

        public float GetIncomePerMatch()
        {
            return ActiveSponsors.Sum(s => s.IncomePerMatch);
        }

        public void Save()
        {
            Save(StorageType.Documents);
        }
    }
}
