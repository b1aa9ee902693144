using FootbalTycoon.Domain;
using FootbalTycoon.UI.Components.Table;

namespace FootbalTycoon.UI.Game.Components.Windows.LuxuryWindow.LuxuryTable
{
	public sealed class LuxuryItemCellModel : TableCellModel
	{
		public LuxuryItem LuxuryItem;

		public LuxuryItemCellModel()
		{
		}

		public LuxuryItemCellModel(LuxuryItem luxuryItem)
		{
			LuxuryItem = luxuryItem;
		}

		/// <summary>
		/// Takes the item of the cell model passed as the first data item; the item is shared, not
		/// copied.
		/// </summary>
		protected override void OnModelDataWasLoaded(params object[] data)
		{
			var cellModel = (LuxuryItemCellModel) data[0];
			LuxuryItem = cellModel.LuxuryItem;
		}
	}
}
