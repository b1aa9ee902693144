/*
 * Holds a stored app model, saved as JSON, with its data version, cup user profile, settings and
 * Flurry data.
 */
using FootbalTycoon.Components.Flurry;
using FootbalTycoon.Domain;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace Legacy
{
	public sealed class AppModelCup : UnityConfig<AppModelCup, JSonSerializationPolicy>
	{
		public int DataVersion;

		public UserProfileCup User;

		public GameSettings Settings;
		
		public FlurryData Flurry;
		
		public float PracticeInterstitialGracePeriod;

		/// <summary>
		/// Creating Settings and Flurry here means a fresh model never has them null.
		/// </summary>
		public AppModelCup()
		{
			Settings = new GameSettings();
			Flurry = new FlurryData();
		}

		/// <summary>
		/// Writes to the Documents storage type.
		/// </summary>
		public void Save()
		{
			Save(StorageType.Documents);
		}
	}
}
