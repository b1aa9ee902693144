/*
 * Composite cell type for the trophies table; it adds nothing to CompositeCell.
 */
using FootbalTycoon.UI.Components.Table;

namespace FootbalTycoon.UI.Game.Components.Windows.LeagueWindow.TrophiesTab
{
	public sealed class TrophyCompositeCell : CompositeCell
	{
	}
}
