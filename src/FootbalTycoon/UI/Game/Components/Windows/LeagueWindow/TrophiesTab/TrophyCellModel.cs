using FootbalTycoon.Domain;
using FootbalTycoon.UI.Components.Table;

namespace FootbalTycoon.UI.Game.Components.Windows.LeagueWindow.TrophiesTab
{
	/// <summary>
	/// Cell data for one trophy of the user.
	/// </summary>
	public sealed class TrophyCellModel : TableCellModel
	{
		public Trophy Trophy;

		public TrophyCellModel()
		{
		}

		public TrophyCellModel(Trophy trophy)
		{
			Trophy = trophy;
		}

		protected override void OnModelDataWasLoaded(params object[] data)
		{
			Trophy = ((TrophyCellModel) data[0]).Trophy;
		}
	}
}
