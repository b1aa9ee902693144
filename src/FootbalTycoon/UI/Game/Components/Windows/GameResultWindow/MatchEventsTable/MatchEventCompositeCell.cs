/*
 * Composite cell type for the match-events table; it adds nothing to CompositeCell.
 */
using FootbalTycoon.UI.Components.Table;

namespace FootbalTycoon.UI.Game.Components.Windows.GameResultWindow.MatchEventsTable
{
	public sealed class MatchEventCompositeCell : CompositeCell
	{
	}
}
