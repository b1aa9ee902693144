/*
 * Composite cell type for the league matches table; it adds nothing to CompositeCell.
 */
using FootbalTycoon.UI.Components.Table;

namespace FootbalTycoon.UI.Game.Components.Windows.LeagueWindow.MatchesTab
{
	public sealed class MatchCompositeCell : CompositeCell
	{
	}
}
