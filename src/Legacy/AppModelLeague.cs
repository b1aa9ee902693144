/*
 * Holds a stored app model with a data version, a league user profile, settings, Flurry data and a
 * grace period. The constructor creates the settings and Flurry data and leaves User null; Save
 * writes to Documents storage.
 */
using FootbalTycoon.Components.Flurry;
using FootbalTycoon.Domain;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace Legacy {

	public sealed class AppModelLeague : UnityConfig <AppModelLeague, JSonSerializationPolicy> {

		public int DataVersion;
        public UserProfileLeague User;
		public GameSettings Settings;
        public FlurryData Flurry;
		public float PracticeInterstitialGracePeriod;

		public AppModelLeague () {
			Settings = new GameSettings();
			Flurry = new FlurryData();
		}

		public void Save () {
			Save(StorageType.Documents);
		}
	}
}
