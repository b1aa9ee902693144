/*
 * Names a distinct provider type for the news table. The constructor passes every argument through
 * to VirtualLocalDataProvider unchanged, so counts, cache size, items per composite cell, cell
 * model type and the row list all behave as the base class defines.
 */
using System;
using System.Collections.Generic;
using FootbalTycoon.UI.Components.Table;

namespace FootbalTycoon.UI.Game.Components.Windows.NewsWindow.NewsTable {
    /// <summary>
    /// Supplies the news rows from the list held in memory, in the order given.
    /// </summary>
    public sealed class NewsTableDataProvider : VirtualLocalDataProvider {
        /// <summary>
        /// The models list supplies the rows; tableCellModelType should be the news cell model type
        /// that the rows hold.
        /// </summary>
        public NewsTableDataProvider(int totalProvidableItemsQuantity,
                                     int loadableCompositeCellQuantity,
                                     int compositeCellCacheSize,
                                     int itemsPerCompositeCell,
                                     Type tableCellModelType,
                                     List<TableCellModel> models)
            : base(totalProvidableItemsQuantity, loadableCompositeCellQuantity, compositeCellCacheSize,
                   itemsPerCompositeCell, tableCellModelType, models) { }
    }
}
