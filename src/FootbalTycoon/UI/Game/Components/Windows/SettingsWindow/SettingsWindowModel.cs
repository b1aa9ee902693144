/*
 * Holds the GameSettings edited by the settings pop-up, and as an Observable it can report changes
 * to its controller.
 */
using FootbalTycoon.Domain;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.Windows.SettingsWindow
{
	public sealed class SettingsWindowModel : Observable
	{
		public GameSettings Settings;
		
		public static SettingsWindowModel CreateSettingsWindowModel(GameSettings settings)
		{
			return new SettingsWindowModel
			{
				Settings = settings
			};
		}
	}
}
