/*
 * Pairs a SettingsToggle with a text label through TextedComponent.
 */
using FootbalTycoon.Components;

namespace FootbalTycoon.UI.Game.Components.Windows.SettingsWindow
{
	public sealed class TextedSettingsToggle : TextedComponent<SettingsToggle>
	{
	}
}
