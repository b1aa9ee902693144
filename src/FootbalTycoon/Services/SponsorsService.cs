/*
 * Builds the rows of the sponsors table for each sponsor type. It keeps the current deal and fills
 * the remaining slots with randomly drawn offers whose fan requirement and payment are derived
 * from the club's current fans.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using SyroLio.Core;

namespace FootbalTycoon.Services
{
    /// <summary>
    /// Builds the sponsor offers the sponsors window lists.
    /// </summary>
    public static class SponsorsService
    {
        /// <summary>
        /// For each SponsorType: its active sponsor, if any, then new offers of other companies up to
        /// SponsorsPerType, one level higher each, with requirements scaled to the current fans.
        /// </summary>
        public static List<Sponsor> GetSponsorsTable(List<Sponsor> activeSponsors, Fans fans)
        {
            var table = new List<Sponsor>();
            foreach (var type in EnumUtils.GetValues<SponsorType>())
            {
                // Only the first active sponsor of a type counts.
                var activeSponsor = activeSponsors.FirstOrDefault(s => s.Type == type);
                // The active sponsor's company is left out, so no offer repeats it. The list is
                // rebuilt for every type, so one company can appear under several types.
                var companies = EnumUtils.GetValues<SponsorCompany>()
                    .Where(c => activeSponsor == null || c != activeSponsor.Company).ToList();
                if (activeSponsor != null)
                {
                    table.Add(activeSponsor);
                }

                // An active sponsor takes one slot. For example, with SponsorsPerType 3 and an
                // active sponsor, two offers are made.
                var offersCount = AppConfig.Sponsors.SponsorsPerType - (activeSponsor == null ? 0 : 1);
                for (var i = 0; i < offersCount; i++)
                {
                    var company = companies[MathUtil.random(0, companies.Count - 1)];
                    // Removing the drawn company keeps the offers of one type distinct.
                    companies.Remove(company);
                    // New offers start at level 1 whatever the active sponsor's level is, and the
                    // level is capped at the last level in the table. With 4 levels, i = 0..5
                    // gives 1, 2, 3, 4, 4, 4.
                    table.Add(CreateSponsor(type, company,
                        Math.Min(i, AppConfig.Sponsors.FansRequirementByLevel.Length - 1) + 1, fans));
                }
            }

            return table;
        }

        private static Sponsor CreateSponsor(SponsorType type, SponsorCompany company, int level, Fans fans)
        {
            var sponsor = new Sponsor();
            sponsor.Level = level;
            sponsor.Type = type;
            sponsor.Company = company;
            sponsor.Fans = fans;
            // The cast relies on PaymentType's values being 0 to Count - 1.
            sponsor.PaymentType = (PaymentType) MathUtil.random(0, EnumUtils.GetValues<PaymentType>().Count - 1);
            // The requirement is the fan count scaled by the level's factor and truncated. For
            // example, 10,000 fans with factor 0.5 gives 5,000.
            sponsor.FansRequirement = (int) (fans.Amount * AppConfig.Sponsors.FansRequirementByLevel[level - 1]);
            sponsor.PaymentAmount =
                (int) (sponsor.FansRequirement * AppConfig.Sponsors.PaymentPerFanMap[sponsor.PaymentType]);
            return sponsor;
        }
    }
}
