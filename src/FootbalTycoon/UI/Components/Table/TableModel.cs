using System;

namespace FootbalTycoon.UI.Components.Table
{
    /// <summary>
    /// What a Table shows: the items of a data provider, several per row, each row a composite
    /// cell of the given type.
    /// </summary>
    public sealed class TableModel
    {
        #region Class constructors
        public TableModel(VirtualDataProvider dataProvider, int itemsPerCompositeCell, Type compositeCellType)
        {
            DataProvider = dataProvider;
            ItemsPerCompositeCell = itemsPerCompositeCell;
            CompositeCellType = compositeCellType;
        }
        #endregion

        #region Properties
        public VirtualDataProvider DataProvider { get; private set; }

        public int ItemsPerCompositeCell { get; private set; }

        public Type CompositeCellType { get; private set; }

        /// <summary>
        /// Rows needed for all items; a last row may be partly filled.
        /// </summary>
        public int RowCount
        {
            get
            {
                return (DataProvider.TotalProvidableItemsQuantity + ItemsPerCompositeCell - 1) / ItemsPerCompositeCell;
            }
        }
        #endregion
    }
}
