/*
 * Builds the sponsors window model. It keeps references to the profile, fans, team, sponsors and
 * settings, and turns the sponsors table into one table cell model for each SponsorType value.
 */
using System;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components.Table;
using FootbalTycoon.UI.Game.Components.Windows.SponsorsWindow.SponsorsTable;
using LinqTools;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.Windows.SponsorsWindow
{
	public sealed class SponsorsWindowModel : Observable
	{
		public VirtualLocalDataProvider SponsorsDataProvider;
		public UserProfile UserProfile;
		public Fans Fans;
		public Team Team;
		public UserSponsors Sponsors;
		public GameSettings Settings;

		public static SponsorsWindowModel CreateSponsorsWindowModel(UserProfile userProfile, Fans fans, Team team,
			UserSponsors sponsors, GameSettings settings)
		{
			var result = new SponsorsWindowModel();
			result.UserProfile = userProfile;
			result.Fans = fans;
			result.Team = team;
			result.Sponsors = sponsors;
			result.Settings = settings;

			// Creates one group per SponsorType value, in enum order, from the SponsorsTable
			// entries of that type. A type with no sponsors still gets its own group.
			var groupedSponsors = EnumUtils.GetValues<SponsorType>().Select(

							type =>
						new GroupedSponsorsCellModel(
							sponsors.SponsorsTable
								.Where(s => s.Type == type),
							sponsors, type))
							.Cast<TableCellModel>().ToList();
			
			// The group count is passed for three of the size arguments, so the provider holds
			// every group at once. With five enum values it would hold five rows.
			result.SponsorsDataProvider = new VirtualLocalDataProvider(groupedSponsors.Count, 
				groupedSponsors.Count, groupedSponsors.Count, 1, typeof(GroupedSponsorsCellModel), groupedSponsors);
			return result;
		}
		
		public void ReformDataProvider()
		{
			
		}
	}
}
