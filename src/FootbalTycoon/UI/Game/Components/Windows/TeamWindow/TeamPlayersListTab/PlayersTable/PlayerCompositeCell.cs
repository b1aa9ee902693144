/*
 * Gives the player table its own composite cell type, named when building the table model.
 */
using FootbalTycoon.UI.Components.Table;

namespace FootbalTycoon.UI.Game.Components.Windows.TeamWindow.TeamPlayersListTab.PlayersTable
{
	public sealed class PlayerCompositeCell : CompositeCell
	{
	}
}
