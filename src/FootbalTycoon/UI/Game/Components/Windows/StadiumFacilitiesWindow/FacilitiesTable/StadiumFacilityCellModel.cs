/*
 * Table cell model that wraps one StadiumFacility. On data load it copies the facility from
 * data[0], which must be a StadiumFacilityCellModel; anything else makes the cast throw, and an
 * empty array fails on the index.
 */
using FootbalTycoon.Domain;
using FootbalTycoon.UI.Components.Table;
using FootbalTycoon.UI.Game.Components.Windows.ServicesWindow.ServicesTable;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.Windows.StadiumFacilitiesWindow.FacilitiesTable
{
	public sealed class StadiumFacilityCellModel : TableCellModel
	{
		public StadiumFacility Facility;

		public StadiumFacilityCellModel()
		{
		}

		public StadiumFacilityCellModel(StadiumFacility facility)
		{
			Facility = facility;
		}

		protected override void OnModelDataWasLoaded(params object[] data)
        {
			var cellModel = (StadiumFacilityCellModel) data[0];
            Facility = cellModel.Facility;
        }
	}
}
