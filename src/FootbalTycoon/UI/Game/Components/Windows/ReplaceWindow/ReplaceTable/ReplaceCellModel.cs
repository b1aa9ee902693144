/*
 * Cell model that holds the Player a replace row shows, plus an IsUserEvent flag.
 */
using FootbalTycoon.Domain;
using FootbalTycoon.UI.Components.Table;

namespace FootbalTycoon.UI.Game.Components.Windows.ReplaceWindow.ReplaceTable
{
	public sealed class ReplaceCellModel : TableCellModel
	{
		public Player Player;
		public bool IsUserEvent;
		
		public ReplaceCellModel()
		{
		}

		public ReplaceCellModel(Player player)
		{
			this.Player = player;
		}

		protected override void OnModelDataWasLoaded(params object[] data)
		{
			// Expects data[0] to be a ReplaceCellModel, otherwise the cast throws; only Player is
			// copied across.
			var model = (ReplaceCellModel)data[0];
			this.Player = model.Player;
		}
	}
}
