using System.Collections.Generic;
using FootbalTycoon.Domain;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.Windows.StadiumFacilitiesWindow
{
	/// <summary>
	/// Window model; Facilities is the fans' own facility list, not a copy, so price changes
	/// made in popups show up here directly.
	/// </summary>
	public sealed class StadiumFacilitiesWindowModel : Observable
	{
		public UserProfile UserProfile;
		public Fans Fans;
		public Team Team;
		public List<StadiumFacility> Facilities;

		public static StadiumFacilitiesWindowModel CreateStadiumFacilitiesWindowModel(UserProfile userProfile,
			Fans fans, Team team)
		{
			var model = new StadiumFacilitiesWindowModel();
			model.UserProfile = userProfile;
			model.Team = team;
			model.Fans = fans;
			model.Facilities = fans.StadiumFacilities.Facilities;
			return model;
		}
	}
}
