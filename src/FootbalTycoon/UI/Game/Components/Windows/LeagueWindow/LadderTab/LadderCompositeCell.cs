/*
 * Composite cell type for the standings table; it adds nothing to CompositeCell.
 */
using FootbalTycoon.UI.Components.Table;

namespace FootbalTycoon.UI.Game.Components.Windows.LeagueWindow.LadderTab
{
	public sealed class LadderCompositeCell : CompositeCell
	{
	}
}
