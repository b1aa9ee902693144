using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace Legacy
{
	/// <summary>
	/// User preferences saved as their own JSON config.
	/// </summary>
	public sealed class GameSettings : UnityConfig<GameSettings, JSonSerializationPolicy>
	{
		public bool MusicEnabled;
		public bool SoundEffectsEnabled;
		public bool NotificationsEnabled;
	}
}
