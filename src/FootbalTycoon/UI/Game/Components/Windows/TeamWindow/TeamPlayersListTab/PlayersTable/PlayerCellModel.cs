using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components.Table;

namespace FootbalTycoon.UI.Game.Components.Windows.TeamWindow.TeamPlayersListTab.PlayersTable
{
	/// <summary>
	/// Cell data for one player row: the player, where he stands in the squad, whether his row is
	/// the selected one and whether he can still take an individual training.
	/// </summary>
	public sealed class PlayerCellModel : TableCellModel
	{
		public Player Player;
		public bool IsSelected;
		public bool IsTrainingAvailable;
		public TeamPosition TeamPosition;

		public PlayerCellModel()
		{
		}

		public PlayerCellModel(Player player, bool isSelected, bool isTrainingAvailable, TeamPosition teamPosition)
		{
			Player = player;
			IsSelected = isSelected;
			IsTrainingAvailable = isTrainingAvailable;
			TeamPosition = teamPosition;
		}

		protected override void OnModelDataWasLoaded(params object[] data)
		{
			var model = (PlayerCellModel)data[0];
			Player = model.Player;
			IsSelected = model.IsSelected;
			IsTrainingAvailable = model.IsTrainingAvailable;
			TeamPosition = model.TeamPosition;
		}
	}
}
