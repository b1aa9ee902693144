/*
 * Stores audio, notification and ad-removal flags, saved as JSON.
 */
using SyroLio.Core;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Domain
{
	public sealed class GameSettings : UnityConfig<GameSettings, JSonSerializationPolicy>
	{
		/// <summary>
		/// Audio and notifications start enabled; RemoveAdsPurchased starts false.
		/// </summary>
		public bool MusicEnabled = true;
		public bool SoundEffectsEnabled = true;
		public bool NotificationsEnabled = true;
		public bool RemoveAdsPurchased;

		/// <summary>
		/// Both setters change the stored flag and the SoundManager together, so the saved choice
		/// and the playback stay in step.
		/// </summary>
		public void SetMusicActive(bool isActive)
		{
			MusicEnabled = isActive;
			MonoSingleton<SoundManager>.Instance.IsBackgroundMusicEnabled = isActive;
		}

		public void SetEffectsActive(bool isActive)
		{
			SoundEffectsEnabled = isActive;
			MonoSingleton<SoundManager>.Instance.IsSoundEffectEnabled = isActive;
		}
	}
}
