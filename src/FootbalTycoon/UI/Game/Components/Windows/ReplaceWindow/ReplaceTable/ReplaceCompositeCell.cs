/*
 * Marker subclass that gives the replace table its own composite cell type.
 */
using FootbalTycoon.UI.Components.Table;

namespace FootbalTycoon.UI.Game.Components.Windows.ReplaceWindow.ReplaceTable
{
	public sealed class ReplaceCompositeCell : CompositeCell
	{
	}
}
