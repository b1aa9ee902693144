/*
 * A cup player's saved profile: money, team, fans, cup, sponsors, trophies, news and game timers.
 * It has the same fields as UserProfileLeague, except that Championship is a Cup.
 */
using FootbalTycoon.Domain;
using System;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace Legacy
{
	public sealed class UserProfileCup : UnityConfig<UserProfileCup, JSonSerializationPolicy>
	{
		public string Name;
		public string StadiumName;
		public long Money;
		
		public Team Team;
		public Fans Fans;
		public Cup Championship;
		public UserSponsors Sponsors;
		public UserTrophies Trophies;
		public UserNews UserNews;
		
		public DateTime NextMatchTime;
		public DateTime CurrentGameTime;
		public DateTime PlayerQuantityCheckTime;
		public DateTime LastStadiumFacilityUpgradeTime;
		public DateTime LastTrainingFacilityUpgradeTime;
		public DateTime LastFundraiserTime;
		public DateTime NextNewsPopUpTime;
	}
}
